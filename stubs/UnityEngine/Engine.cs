// Stand-in of the Unity engine (headless): the runtime — scene registry, lifecycle messages, coroutines,
// Invoke, Destroy, Instantiate (clone of a hierarchy), trigger and mouse messages, scene reload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Hook for the plug-in stand-ins: raised once a frame after Update, Invoke and coroutines, before LateUpdate.</summary>
    public static class EngineLoop
    {
        public static event Action LateFrame;
        internal static void RaiseLateFrame() => LateFrame?.Invoke();
    }

    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(Object obj, float time)> toDestroy = new List<(Object, float)>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static bool Building;
        internal static Action SceneBuilder;
        internal static bool LoadRequested;
        static GameObject mouseTarget;

        class InvokeCall { public MonoBehaviour owner; public string method; public float time, repeat; }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> Scene() => objects.Where(o => !o.destroyed && !o.isAsset).ToList();

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition);
                if (m != null) break;
            }
            methodCache[(type, name)] = m;
            return m;
        }
        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            var p = m.GetParameters();
            object[] callArgs = p.Length == 0 ? null : args.Take(p.Length).ToArray();
            try { return m.Invoke(mb, callArgs); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, mb); return null; }
        }
        static void SendToObject(GameObject go, string name, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.enabled) Send(mb, name, args);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }
        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken) { Wake(mb); return; }
            if (mb.onEnableSent) return;
            mb.onEnableSent = true;
            Send(mb, "OnEnable");
        }
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableSent) return;
            mb.onEnableSent = false;
            Send(mb, "OnDisable");
        }
        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (var child in go.trans.children.ToList())
                foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }
        internal static void Activate(GameObject go)
        {
            if (Building || go.isAsset) return;
            foreach (var g in Hierarchy(go).ToList())
                foreach (var c in g.components.ToList()) if (g.activeInHierarchy) WakeOrEnable(c);
        }
        // A script wakes or is enabled; an Animation plays its default clip (playAutomatically).
        static void WakeOrEnable(Component c)
        {
            if (c is Animation a && a.enabled && a.playAutomatically) a.Play();
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken) Wake(mb); else if (mb.enabled) Enable(mb);
        }
        internal static void Deactivate(GameObject go)
        {
            if (Building || go.isAsset) return;
            foreach (var g in Hierarchy(go).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Disable(mb);
                    coroutines.RemoveAll(c => c.owner == mb);
                }
        }

        internal static void MakeRect(GameObject go)
        {
            var old = go.trans;
            var rt = new RectTransform { gameObject = go, localPosition = old.localPosition, localScale = old.localScale, localEulerAngles = old.localEulerAngles };
            rt.parentT = old.parentT;
            if (!(old.parentT is null)) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (var ch in old.children) { ch.parentT = rt; rt.children.Add(ch); }
            go.components[go.components.IndexOf(old)] = rt;
            go.trans = rt;
        }

        // ---------- scene ----------
        internal static void LoadScene()
        {
            LoadRequested = false;
            foreach (var go in objects.ToList()) if (!go.isAsset && !go.keepOnLoad && go.trans.parent is null) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            contacts.Clear();
            mouseTarget = null;
            Building = true;
            try { SceneBuilder?.Invoke(); }
            finally { Building = false; }
            foreach (var go in objects.ToList())
                if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
                    foreach (var c in go.components.ToList()) if (go.activeInHierarchy) WakeOrEnable(c);
        }

        internal static void MarkAsset(GameObject go)
        {
            foreach (var g in Hierarchy(go)) g.isAsset = true;
        }

        // ---------- frame ----------
        internal static void Frame()
        {
            Physics();
            MouseMessages();
            foreach (var mb in Behaviours().Where(b => !b.started).ToList())
            {
                if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            }
            // Unity leaves the order of Update calls open; here the newest object updates first, after the
            // project's script execution order.
            var started = Behaviours().Where(b => b.started).Reverse().OrderBy(b => Order(b.GetType())).ToList();
            foreach (var mb in started)
                if (!mb.destroyed && mb.isActiveAndEnabled) Send(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            EngineLoop.RaiseLateFrame();
            foreach (var mb in started)
                if (!mb.destroyed && mb.isActiveAndEnabled) Send(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in toDestroy.Where(d => d.time <= Time.time + 1e-4f).ToList())
            {
                toDestroy.Remove(d);
                // A component destroyed in this loop gets OnDisable but never OnDestroy, whereas
                // Unity also sends OnDestroy to a destroyed script that has woken.
                if (d.obj is GameObject g) DestroyNow(g);
                else if (d.obj is Component c && !c.destroyed) { if (c is MonoBehaviour m) Disable(m); c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            objects.RemoveAll(o => o.destroyed);
            if (LoadRequested) LoadScene();
        }

        internal static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
        static int Order(Type type) => ExecutionOrder.TryGetValue(type, out int order) ? order : 0;

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects) if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void SendAll(string message, params object[] args)
        {
            foreach (var mb in Behaviours()) if (!mb.destroyed && mb.enabled) Send(mb, message, args);
        }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object obj, float time) => toDestroy.Add((obj, time));
        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var g in Hierarchy(go).ToList())
            {
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Disable(mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
            }
            go.trans.parentT?.children.Remove(go.trans);
            foreach (var g in Hierarchy(go).ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // The routine starts even when its owner's object is inactive, whereas Unity refuses
            // to start it and logs an error.
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && (c.routine == routine || c.stack.Contains(routine))).ToList()) { c.done = true; coroutines.Remove(c); }
        }
        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner).ToList()) { c.done = true; coroutines.Remove(c); }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.endOfFrame != endOfFrame) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (!endOfFrame && Time.time + 1e-4f < co.wakeTime) continue;
                Step(co);
            }
        }
        static void Step(Coroutine co)
        {
            co.endOfFrame = false;
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                if (co.done || co.owner.destroyed) break;
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, co.owner); more = false; co.stack.Clear(); break; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) { co.wakeTime = Time.time + w.seconds; if (w.seconds <= 0) co.wakeTime = Time.time + 1e-3f; }
                else if (y is WaitForEndOfFrame) co.endOfFrame = true;
                else if (y is Coroutine other) { co.waitFor = other; co.wakeTime = 0; }
                else co.wakeTime = Time.time + 1e-3f;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        // ---------- Invoke ----------
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
            => invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method)
            => invokes.Any(i => i.owner == owner && i.method == method);
        static void RunInvokes()
        {
            foreach (var call in invokes.Where(i => i.time <= Time.time + 1e-4f).OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(call)) continue;
                if (call.repeat > 0) call.time += call.repeat; else invokes.Remove(call);
                if (call.owner.destroyed) { invokes.Remove(call); continue; }
                if (!call.owner.gameObject.activeInHierarchy) continue;
                Send(call.owner, call.method);
            }
        }

        // ---------- Instantiate ----------
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            if (parent != null) clone.trans.SetParent(parent, worldPositionStays);
            Activate(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.trans is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = src.tag;
            go.layer = src.layer;
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            var t = go.trans;
            // Only local values are copied, so the clone of a child object made without a parent
            // takes the child's local position as its world position, whereas Unity keeps the
            // original's world position and rotation.
            t.localPosition = src.trans.localPosition;
            t.localScale = src.trans.localScale;
            t.localEulerAngles = src.trans.localEulerAngles;
            if (src.trans is RectTransform srt && t is RectTransform rt) { rt.offsetMin = srt.offsetMin; rt.offsetMax = srt.offsetMax; rt.sizeDelta = srt.sizeDelta; }
            map[src.trans] = t;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.trans.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.trans.parentT = t;
                t.children.Add(cc.trans);
            }
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) yield return f;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType()))
            {
                object value = f.GetValue(src);
                if (Serializable(f.FieldType)) f.SetValue(dst, CopyValue(value, map));
            }
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Events.UnityEventBase e: return e.Copy();
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) nl.Add(CopyValue(item, map));
                    return nl;
                // Other class instances, including [Serializable] ones, end up shared by reference
                // between the original and the clone, whereas Unity's Instantiate gives the clone
                // its own copy.
                default: return value;
            }
        }

        // ---------- physics ----------
        internal static List<Collider2D> Colliders() => Scene().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        internal static List<Collider2D> Hits(Vector2 point)
            => Colliders().Where(c => c.Contains(point)).OrderBy(c => c.transform.position.z).ThenByDescending(c => c.id).ToList();

        static void Physics()
        {
            var cols = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i]; var b = cols[j];
                    // Pairs under one root never touch here, and neither collider needs a
                    // Rigidbody2D, whereas in Unity at least one of the pair needs a Rigidbody2D,
                    // and only colliders on the same Rigidbody2D skip each other.
                    if (a.transform.root == b.transform.root || !a.Overlaps(b)) continue;
                    now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var pair in now)
            {
                string msg = contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                SendTrigger(pair.Item1, msg, pair.Item2);
                SendTrigger(pair.Item2, msg, pair.Item1);
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (!pair.Item1.destroyed) SendTrigger(pair.Item1, "OnTriggerExit2D", pair.Item2);
                if (!pair.Item2.destroyed) SendTrigger(pair.Item2, "OnTriggerExit2D", pair.Item1);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void SendTrigger(Collider2D collider, string msg, Collider2D other)
        {
            // SendToObject skips disabled scripts, whereas Unity delivers trigger messages to
            // disabled MonoBehaviours as well.
            SendToObject(collider.gameObject, msg, other);
            var body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject) SendToObject(body.gameObject, msg, other);
        }

        static void MouseMessages()
        {
            // Only OnMouseDown and OnMouseUp are sent, from the first touch, whereas Unity also
            // sends OnMouseDrag, OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton.
            if (Input.touches.Count == 0 || Input.uiTouch) return;
            var touch = Input.touches[0];
            var cam = Camera.main;
            if (touch.phase == TouchPhase.Began && cam != null)
            {
                var hit = Hits(cam.ScreenToWorldPoint(touch.position)).FirstOrDefault();
                mouseTarget = hit?.gameObject;
                if (mouseTarget != null) SendToObject(mouseTarget, "OnMouseDown");
            }
            if (touch.phase == TouchPhase.Ended && mouseTarget != null)
            {
                var target = mouseTarget;
                mouseTarget = null;
                SendToObject(target, "OnMouseUp");
            }
        }
    }
}
