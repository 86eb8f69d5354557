// Stand-in of the Unity player (headless): loads scene 0 with the host's scene builder, runs frames at
// Application.targetFrameRate, and plays touch-screen commands (tap, hold/move/release on a point or a UI object,
// pinch, click, drag, type, key, wait, screen, quit), in real time (Main) or in simulated time (tests).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Player
    {
        readonly bool realTime;
        readonly TextWriter output;
        readonly Stopwatch clock = new Stopwatch();
        Touch? held;
        GameObject heldUI; // a UI object held by `hold NAME S`, until `release`
        PointerEventData heldData;
        bool quit;

        public Player(Action buildScene, bool realTime = false, TextWriter output = null)
        {
            Engine.SceneBuilder = buildScene;
            this.realTime = realTime;
            this.output = output ?? Console.Out;
            Debug.Out = this.output;
        }

        /// <summary>The project's script execution order: scripts with a higher order update later.</summary>
        public static void SetExecutionOrder(Type script, int order) => Engine.ExecutionOrder[script] = order;

        /// <summary>
        /// A targetFrameRate of zero or below gives a step of one second here; Unity treats -1 as
        /// the platform's default rate.
        /// </summary>
        static float Step => 1f / Math.Max(1, Application.targetFrameRate);

        /// <summary>Loads scene 0: builds it, then Awake and OnEnable on every active component.</summary>
        public void Start()
        {
            Time.time = 0;
            Engine.LoadScene();
            clock.Start();
            Frame();
        }

        /// <summary>Runs one frame with the given touches.</summary>
        public void Frame(List<Touch> touches = null, bool onUI = false)
        {
            // Each frame advances time by the fixed step, even when real-time frames run late;
            // Unity measures deltaTime from the actual frame time.
            Time.deltaTime = Step;
            Time.time += Step;
            Time.frameCount++;
            Input.Set(touches ?? new List<Touch>(), onUI || heldUI != null);
            Engine.Frame();
            Input.keyDown = KeyCode.None;
            if (realTime)
            {
                long due = (long)(Time.time * 1000);
                long sleep = due - clock.ElapsedMilliseconds;
                if (sleep > 0) Thread.Sleep((int)sleep);
            }
        }

        public void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames; i++) Frame(HeldStill());
        }

        List<Touch> HeldStill()
        {
            if (held == null) return null;
            var t = held.Value;
            t.phase = TouchPhase.Stationary;
            t.deltaPosition = Vector2.zero;
            held = t;
            return new List<Touch> { t };
        }

        /// <summary>Plays the commands, one a line, then quits.</summary>
        public void Run(TextReader input)
        {
            Start();
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() => { string l; while ((l = input.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true };
            reader.Start();
            while (!quit)
            {
                if (lines.TryTake(out var line)) Execute(line);
                else if (lines.IsCompleted) break;
                else Frame(HeldStill());
            }
            Quit();
        }

        /// <summary>Runs one command; false once the game has quit.</summary>
        public bool Execute(string line)
        {
            Command(line);
            return !quit;
        }

        public void Quit()
        {
            quit = true;
            Engine.SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public void Pause(bool pause) => Engine.SendAll("OnApplicationPause", pause);

        static Vector2 ToScreen(float x, float y) => Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
        static Touch T(Vector2 p, TouchPhase phase, Vector2 delta = default, int finger = 0)
            => new Touch { fingerId = finger, position = p, phase = phase, deltaPosition = delta };

        void Command(string line)
        {
            var parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return;
            string cmd = parts[0].ToLowerInvariant();
            output.WriteLine("> " + line.Trim());
            switch (cmd)
            {
                case "tap":
                {
                    var p = ToScreen(F(parts[1]), F(parts[2]));
                    Frame(new List<Touch> { T(p, TouchPhase.Began) });
                    Frame(new List<Touch> { T(p, TouchPhase.Ended) });
                    break;
                }
                case "hold":
                {
                    bool onUI = !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                    Vector2 p;
                    if (!onUI) p = ToScreen(F(parts[1]), F(parts[2]));
                    else
                    {
                        var go = Touchable(parts[1]);
                        if (go == null) break;
                        p = UIScreen(go);
                        heldData = PressDown(go, p);
                        heldUI = go;
                    }
                    held = T(p, TouchPhase.Began);
                    Frame(new List<Touch> { held.Value });
                    Wait(F(parts[onUI ? 2 : 3]));
                    break;
                }
                case "move":
                {
                    if (held == null) break;
                    var from = held.Value.position;
                    var to = ToScreen(F(parts[1]), F(parts[2]));
                    for (int i = 1; i <= 10; i++)
                    {
                        var p = Vector2Lerp(from, to, i / 10f);
                        held = T(p, TouchPhase.Moved, p - held.Value.position);
                        Frame(new List<Touch> { held.Value });
                    }
                    break;
                }
                case "release":
                {
                    if (held == null) break;
                    var end = T(held.Value.position, TouchPhase.Ended);
                    held = null;
                    if (heldUI != null) EventSystem.Execute<IPointerUpHandler>(heldUI, h => h.OnPointerUp(heldData));
                    Frame(new List<Touch> { end });
                    EventSystem.touched = heldUI = null;
                    break;
                }
                case "pinch":
                {
                    float f = F(parts[1]);
                    var c = new Vector2(Screen.width / 2f, Screen.height / 2f);
                    float d0 = 100, d1 = 100 * f;
                    Vector2 a = c - new Vector2(d0, 0), b = c + new Vector2(d0, 0);
                    Frame(new List<Touch> { T(a, TouchPhase.Began), T(b, TouchPhase.Began, default, 1) });
                    for (int i = 1; i <= 10; i++)
                    {
                        float d = d0 + (d1 - d0) * i / 10f;
                        Vector2 na = c - new Vector2(d, 0), nb = c + new Vector2(d, 0);
                        Frame(new List<Touch> { T(na, TouchPhase.Moved, na - a), T(nb, TouchPhase.Moved, nb - b, 1) });
                        a = na; b = nb;
                    }
                    Frame(new List<Touch> { T(a, TouchPhase.Ended), T(b, TouchPhase.Ended, default, 1) });
                    break;
                }
                case "click":
                {
                    var go = Touchable(parts[1]);
                    if (go == null) break;
                    var p = UIScreen(go);
                    var data = PressDown(go, p);
                    Frame(new List<Touch> { T(p, TouchPhase.Began) }, true);
                    Frame(new List<Touch> { T(p, TouchPhase.Stationary) }, true);
                    // Up and click are sent outside any frame, before the frame whose touch ends;
                    // Unity's input module sends them during the frame in which the touch is
                    // released.
                    EventSystem.Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                    EventSystem.Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
                    Frame(new List<Touch> { T(p, TouchPhase.Ended) }, true);
                    EventSystem.touched = null;
                    break;
                }
                case "drag":
                {
                    var go = Touchable(parts[1]);
                    if (go == null) break;
                    var from = UIScreen(go);
                    var to = ToScreen(F(parts[2]), F(parts[3]));
                    var data = PressDown(go, from);
                    Frame(new List<Touch> { T(from, TouchPhase.Began) }, true);
                    // Begin drag is sent as soon as the finger goes down, with no movement; Unity
                    // waits until the pointer has moved past the event system's drag threshold.
                    var dragged = EventSystem.Execute<IBeginDragHandler>(go, h => h.OnBeginDrag(data)) ?? go;
                    data.pointerDrag = dragged;
                    var last = from;
                    for (int i = 1; i <= 15; i++)
                    {
                        var p = Vector2Lerp(from, to, i / 15f);
                        data.delta = p - last;
                        data.position = p;
                        EventSystem.Execute<IDragHandler>(dragged, h => h.OnDrag(data));
                        Frame(new List<Touch> { T(p, TouchPhase.Moved, p - last) }, true);
                        last = p;
                    }
                    Frame(new List<Touch> { T(to, TouchPhase.Stationary) }, true); // the finger rests before it lifts
                    EventSystem.Execute<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
                    EventSystem.Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                    Frame(new List<Touch> { T(to, TouchPhase.Ended) }, true);
                    EventSystem.touched = null;
                    break;
                }
                case "type":
                {
                    var field = Find(parts[1])?.GetComponent<InputField>();
                    if (field == null) { output.WriteLine("no InputField " + parts[1]); break; }
                    field.text = string.Join(" ", parts.Skip(2));
                    Frame();
                    break;
                }
                case "key":
                    Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true);
                    Frame();
                    break;
                case "wait":
                    Wait(F(parts[1]));
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "pause":
                case "resume":
                    Pause(cmd == "pause");
                    Frame();
                    break;
                case "quit":
                    Quit();
                    break;
                default:
                    output.WriteLine("unknown command " + cmd);
                    break;
            }
        }

        static Vector2 Vector2Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * t;
        static Vector2 UIScreen(GameObject go) => Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : Vector2.zero;

        /// <summary>A finger down on a UI object at screen point p: it takes the touch and gets pointer down.</summary>
        static PointerEventData PressDown(GameObject go, Vector2 p)
        {
            // The object is pressed directly, without a raycast, so anything covering it does not
            // block the touch as it would in Unity.
            var data = new PointerEventData(EventSystem.current) { position = p, pressPosition = p, pointerPress = go };
            EventSystem.touched = go;
            EventSystem.Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            return data;
        }

        GameObject Touchable(string name)
        {
            var go = Find(name);
            if (go == null) output.WriteLine("no UI object " + name);
            else if (go.GetComponent<Graphic>() is Graphic g && !g.raycastTarget) { output.WriteLine(name + " does not take touches"); return null; }
            return go;
        }

        /// <summary>An active scene object by its path from the root, or by a path ending, or by name.</summary>
        public static GameObject Find(string name)
        {
            var scene = Engine.Scene().Where(g => g.activeInHierarchy).ToList();
            return scene.FirstOrDefault(g => g.Path == name)
                ?? scene.FirstOrDefault(g => g.Path.EndsWith("/" + name))
                ?? scene.FirstOrDefault(g => g.name == name);
        }

        /// <summary>Prints every active Text, and each input field's text in brackets, with its path: a text stand-in
        /// for the screen.</summary>
        public void PrintScreen()
        {
            foreach (var go in Engine.Scene().Where(g => g.activeInHierarchy))
            {
                foreach (var t in go.components.OfType<Text>())
                    if (t.enabled && !string.IsNullOrEmpty(t.text)) output.WriteLine(go.Path + ": " + t.text.Replace("\n", " "));
                foreach (var f in go.components.OfType<InputField>())
                    output.WriteLine(go.Path + ": [" + f.text + "]");
            }
        }
    }
}
