// Stand-in of the Unity engine (headless): rendering and sound with no renderer or speaker — the components
// keep what is set on them.
namespace UnityEngine
{
    public class Sprite : Object { }
    public class Shader : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public int sortingOrder;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public string current;
        public void Play(string stateName) => current = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }
    public class Animation : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, AnimationClip> clips = new System.Collections.Generic.Dictionary<string, AnimationClip>();
        int plays;
        public string current;
        /// <summary>The default clip, played whenever the object is activated (playAutomatically).</summary>
        public AnimationClip clip;
        public bool playAutomatically = true;
        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
        public bool Play() => clip != null && Play(clip, clip.name);
        public bool Play(string animation)
        {
            current = animation;
            return clips.TryGetValue(animation, out var played) && Play(played, animation);
        }
        /// <summary>Plays a clip: its curves take their start values now and their end values at the clip's end,
        /// unless another clip is played first (only GameObject "m_IsActive" curves act here).</summary>
        bool Play(AnimationClip played, string animation)
        {
            current = animation;
            int play = ++plays;
            Sample(played, false);
            float end = Time.time + played.length;
            System.Action atEnd = null;
            atEnd = () =>
            {
                if (play == plays && Time.time < end - 1e-4f) return;
                EngineLoop.LateFrame -= atEnd;
                if (play == plays) Sample(played, true);
            };
            EngineLoop.LateFrame += atEnd;
            return true;
        }
        void Sample(AnimationClip played, bool atEnd)
        {
            foreach (var (path, property, curve) in played.curves)
            {
                var target = path == "" ? transform : transform.GetChild(path);
                if (property == "m_IsActive" && target != null) target.gameObject.SetActive((atEnd ? curve.end : curve.start) != 0);
            }
        }
    }
    public class AnimationClip : Object
    {
        internal readonly System.Collections.Generic.List<(string, string, AnimationCurve)> curves = new System.Collections.Generic.List<(string, string, AnimationCurve)>();
        public bool legacy;
        public float length => System.Linq.Enumerable.Max(curves, c => c.Item3.timeEnd);
        /// <summary>
        /// The type argument is ignored in this stub, so a curve is found only by path and property
        /// name, while Unity uses the type to pick the component that owns the property.
        /// </summary>
        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve) => curves.Add((relativePath, propertyName, curve));
    }
    public class AnimationCurve
    {
        internal float start, end, timeEnd;
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => Linear(timeStart, value, timeEnd, value);
        /// <summary>
        /// Only the two end values and timeEnd are kept and timeStart is dropped, so nothing can be
        /// read between them; a Unity curve keeps its keyframes and can be evaluated at any time.
        /// </summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve { start = valueStart, end = valueEnd, timeEnd = timeEnd };
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastPlayed;
        public bool mute, loop, isPlaying;
        public float volume = 1f;
        /// <summary>
        /// In this stub isPlaying stays true until Stop, even for a clip that does not loop, while
        /// Unity turns it false when such a clip ends.
        /// </summary>
        public void Play() { isPlaying = true; if (!mute) lastPlayed = clip; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { if (!mute) lastPlayed = c; }
    }
}
