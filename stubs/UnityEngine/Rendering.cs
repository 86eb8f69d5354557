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
        public string current;
        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
        /// <summary>Plays a clip: its curves take their end values (only GameObject "m_IsActive" curves act here).</summary>
        public bool Play(string animation)
        {
            current = animation;
            if (!clips.TryGetValue(animation, out var clip)) return false;
            foreach (var (path, property, curve) in clip.curves)
            {
                var target = path == "" ? transform : transform.GetChild(path);
                if (property == "m_IsActive" && target != null) target.gameObject.SetActive(curve.end != 0);
            }
            return true;
        }
    }
    public class AnimationClip : Object
    {
        internal readonly System.Collections.Generic.List<(string, string, AnimationCurve)> curves = new System.Collections.Generic.List<(string, string, AnimationCurve)>();
        public bool legacy;
        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve) => curves.Add((relativePath, propertyName, curve));
    }
    public class AnimationCurve
    {
        internal float end;
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => new AnimationCurve { end = value };
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastPlayed;
        public bool mute, loop, isPlaying;
        public float volume = 1f;
        public void Play() { isPlaying = true; if (!mute) lastPlayed = clip; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { if (!mute) lastPlayed = c; }
    }
}
