// Stand-in of DOTween (DG.Tweening): tweens that advance with the engine stand-in's frames.
// Each tween reads its start value on its first step, eases from start to end over its duration,
// calls OnUpdate each step and OnComplete at the end, then is removed. Killed tweens and tweens
// whose target object has been destroyed stop without OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only five eases exist here; DOTween has many more.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutQuart }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public class Tween
    {
        public object target;
        public float duration;
        public Ease ease = Ease.OutQuad;
        internal float elapsed;
        internal bool started;
        internal bool active = true;
        internal Action onStart;          // reads the start value
        internal Action<float> apply;     // sets the value at eased time 0..1
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutQuart: return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            // Tweens advance once a frame on EngineLoop.LateFrame, after scripts' Update, Invoke
            // calls and coroutines, whereas DOTween by default updates its tweens in the Update of
            // its own component.
            EngineLoop.LateFrame += Step;
        }

        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
        {
            return Add(null, duration, null, t => setter(startValue + (endValue - startValue) * t));
        }

        internal static Tweener Add(object target, float duration, Action onStart, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, onStart = onStart, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (var tween in tweens.ToArray())
                if (tween.active && ReferenceEquals(tween.target, target))
                {
                    Kill(tween, complete);
                    count++;
                }
            return count;
        }

        internal static void Kill(Tween tween, bool complete)
        {
            if (!tween.active)
                return;
            if (complete)
            {
                tween.elapsed = tween.duration;
                Finish(tween);
                return;
            }
            tween.active = false;
            tweens.Remove(tween);
        }

        static bool TargetDestroyed(Tween tween)
        {
            var obj = tween.target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }

        static void Step()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.active)
                    continue;
                if (TargetDestroyed(tween))
                {
                    tween.active = false;
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                Finish(tween);
            }
        }

        // Applies the tween at its elapsed time; at the end calls OnComplete and removes it.
        static void Finish(Tween tween)
        {
            if (!tween.started)
            {
                tween.started = true;
                if (tween.onStart != null)
                    tween.onStart();
            }
            float t = tween.duration > 0 ? Math.Min(1f, tween.elapsed / tween.duration) : 1f;
            tween.apply(t >= 1f ? 1f : tween.Eased(t));
            if (tween.onUpdate != null)
                tween.onUpdate();
            if (t < 1f || !tween.active)
                return;
            tween.active = false;
            tweens.Remove(tween);
            if (tween.onComplete != null)
                tween.onComplete();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
                t.ease = ease;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }

        // Null-safe, as scripts kill a tween field that may not be set yet.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
                DOTween.Kill(t, complete);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(target, duration, () => start = target.position,
                t => target.position = start + (endValue - start) * t);
        }

        // Moves along the waypoints from the current position, at constant speed along linear segments.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            // pathType and pathMode are ignored here, so the target always moves along straight
            // segments, whereas DOTween curves the path for PathType.CatmullRom.
            var points = new Vector3[path.Length + 1];
            Array.Copy(path, 0, points, 1, path.Length);
            var lengths = new float[points.Length];
            return DOTween.Add(target, duration, () =>
            {
                points[0] = target.position;
                for (int i = 1; i < points.Length; i++)
                    lengths[i] = lengths[i - 1] + (points[i] - points[i - 1]).magnitude;
            }, t =>
            {
                float distance = t * lengths[lengths.Length - 1];
                int i = 1;
                while (i < points.Length - 1 && lengths[i] < distance)
                    i++;
                if (i >= points.Length)
                    return;
                float segment = lengths[i] - lengths[i - 1];
                float k = segment > 0 ? Math.Min(1f, (distance - lengths[i - 1]) / segment) : 1f;
                target.position = points[i - 1] + (points[i] - points[i - 1]) * k;
            });
        }

        // Springs the position by punch and back, ending where it started.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // elasticity is ignored here; in DOTween it sets how far the punch swings back beyond
            // the starting value.
            Vector3 start = Vector3.zero;
            return DOTween.Add(target, duration, () => start = target.localPosition,
                t => target.localPosition = start + punch * Punch(t, vibrato));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // As in DOPunchPosition, elasticity is ignored here, unlike DOTween.
            Vector3 start = Vector3.zero;
            return DOTween.Add(target, duration, () => start = target.localScale,
                t => target.localScale = start + punch * Punch(t, vibrato));
        }

        // Shakes around the start value by up to strength, ending at the start value.
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            Vector3 start = Vector3.zero;
            // randomness is ignored here, whereas DOTween uses it to set how random the shake
            // direction is.
            var shake = new Shake(strength, vibrato);
            return DOTween.Add(target, duration, () => start = target.localScale,
                t => target.localScale = start + shake.At(t));
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            Vector3 start = Vector3.zero;
            var shake = new Shake(strength, vibrato);
            return DOTween.Add(target, duration, () => start = target.localEulerAngles,
                t => target.localEulerAngles = start + shake.At(t));
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color start = default(Color);
            return DOTween.Add(target, duration, () => start = target.color,
                t => target.color = LerpColor(start, endValue, t));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color start = default(Color);
            return DOTween.Add(target, duration, () => start = target.color,
                t => target.color = LerpColor(start, endValue, t));
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float start = 0;
            return DOTween.Add(target, duration, () => start = target.orthographicSize,
                t => target.orthographicSize = start + (endValue - start) * t);
        }

        // Kills the tweens whose target is this object; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }

        static float Punch(float t, int vibrato)
        {
            if (t >= 1f)
                return 0f;
            return MathF.Sin(t * MathF.PI * 2f * Math.Max(1, vibrato)) * (1f - t);
        }

        static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        // Random offsets within strength, one per vibration, fading out to zero at the end.
        class Shake
        {
            static readonly System.Random random = new System.Random(1);
            readonly Vector3[] offsets;

            public Shake(Vector3 strength, int vibrato)
            {
                offsets = new Vector3[Math.Max(1, vibrato)];
                for (int i = 0; i < offsets.Length; i++)
                    offsets[i] = new Vector3(strength.x * Next(), strength.y * Next(), strength.z * Next());
            }

            static float Next()
            {
                return (float)(random.NextDouble() * 2 - 1);
            }

            public Vector3 At(float t)
            {
                if (t >= 1f)
                    return Vector3.zero;
                return offsets[Math.Min((int)(t * offsets.Length), offsets.Length - 1)] * (1f - t);
            }
        }
    }

    // Path drawn in the editor; only its waypoints are used.
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
