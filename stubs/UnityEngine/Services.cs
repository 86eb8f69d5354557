// Stand-in of the Unity engine (headless): Time, Input, Camera, Screen, Physics2D, Resources, PlayerPrefs,
// Application, Debug, SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static float unscaledDeltaTime => deltaTime;
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }
    public enum KeyCode { None, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape, Return }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static KeyCode keyDown;
        internal static bool uiTouch;
        static Vector3 lastPosition;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition => touches.Count > 0 ? (Vector3)touches[0].position : lastPosition;
        public static bool GetMouseButtonDown(int button) => button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Began;
        public static bool GetMouseButtonUp(int button) => button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Ended;
        public static bool GetMouseButton(int button) => button == 0 && touches.Count > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && keyDown == key;
        internal static void Set(List<Touch> list, bool onUI)
        {
            touches = list;
            uiTouch = onUI;
            if (list.Count > 0) lastPosition = list[0].position;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here so that tests can pick a screen size; in Unity both are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public bool orthographic = true;
        /// <summary>
        /// The camera's enabled flag is not checked here, so a disabled camera on an active object
        /// tagged MainCamera can still be returned, while Unity gives only an enabled camera.
        /// </summary>
        public static Camera main => Engine.Scene().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        // World units per pixel at a depth: fixed for an orthographic camera, growing with the depth and the
        // field of view for a perspective one. The camera looks along +z, turned about it by its rotation.
        float Unit(float depth) => 2f * (orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2)) / Screen.height;
        Vector2 Turn(Vector2 v, float degrees)
        {
            float a = degrees * Mathf.Deg2Rad;
            return new Vector2(v.x * Mathf.Cos(a) - v.y * Mathf.Sin(a), v.x * Mathf.Sin(a) + v.y * Mathf.Cos(a));
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            var v = Turn(new Vector2(p.x - Screen.width / 2f, p.y - Screen.height / 2f) * Unit(p.z), transform.eulerAngles.z);
            return new Vector3(c.x + v.x, c.y + v.y, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            var v = Turn(new Vector2(p.x - c.x, p.y - c.y), -transform.eulerAngles.z) / Unit(p.z - c.z);
            return new Vector3(v.x + Screen.width / 2f, v.y + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        // The Rigidbody2D on this object or the nearest parent: its object gets this collider's trigger messages too.
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent) { var body = t.GetComponent<Rigidbody2D>(); if (body != null) return body; }
                return null;
            }
        }
        internal virtual bool Contains(Vector2 p) => false;
        internal virtual bool Overlaps(Collider2D other) => false;
    }

    public class Rigidbody2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The box stays axis-aligned and ignores the object's rotation, unlike Unity's box
        /// collider, which turns with its transform; for example, a 1 by 1 box at (2, 3) with scale
        /// (2, 1) spans (1, 2.5) to (3, 3.5).
        /// </summary>
        internal (Vector2 min, Vector2 max) Box()
        {
            var s = transform.lossyScale;
            var c = (Vector2)transform.position + new Vector2(offset.x * Mathf.Abs(s.x), offset.y * Mathf.Abs(s.y));
            var half = new Vector2(size.x * Mathf.Abs(s.x) / 2, size.y * Mathf.Abs(s.y) / 2);
            return (c - half, c + half);
        }
        internal override bool Contains(Vector2 p)
        {
            var (min, max) = Box();
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
        internal override bool Overlaps(Collider2D other)
        {
            if (!(other is BoxCollider2D box)) return false;
            var (a0, a1) = Box();
            var (b0, b1) = box.Box();
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored in this stub: only colliders that contain the origin itself are
        /// hit, and the hit point is always the origin, while Unity casts a ray along the direction
        /// and reports where it meets a collider.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var c = Engine.Hits(origin).FirstOrDefault();
            return new RaycastHit2D { collider = c, point = origin };
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
            => Engine.Hits(origin).Select(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out var o) && o != null ? o : null;
        /// <summary>The host's part: registers a prefab (an asset: never awake, never updated) under its Resources path.</summary>
        public static void Register(string path, GameObject prefab)
        {
            Engine.MarkAsset(prefab);
            assets[path] = prefab;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string File => Application.persistentDataPath + "/PlayerPrefs.txt";
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                        foreach (var line in System.IO.File.ReadAllLines(File))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static string companyName = "DefaultCompany";
        public static string productName = "FarmGame";
        public static int targetFrameRate = 30;
        /// <summary>
        /// The path always follows the Linux layout under XDG_CONFIG_HOME, or ~/.config when that
        /// is unset, whatever the operating system, and the folder is created on every read, while
        /// Unity picks a location that depends on the platform.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                if (string.IsNullOrEmpty(config)) config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
                string path = Path.Combine(config, "unity3d", companyName, productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
    }

    public static class Debug
    {
        public static TextWriter Out = Console.Out;
        public static void Log(object message) => Out.WriteLine(message);
        public static void LogWarning(object message) => Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Out.WriteLine("Error: " + message);
        public static void LogException(Exception e, Object context = null)
            => Out.WriteLine(e.GetType().Name + (context is null ? "" : " in " + context) + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>After the current frame, destroys the scene's objects and builds the scene again.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadRequested = true;
    }
}
