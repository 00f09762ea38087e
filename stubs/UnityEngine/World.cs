// Stand-in for the Unity engine's player loop: the scene's objects, the lifecycle calls (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, deferred Destroy, Instantiate's copy
// of serialized fields and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop runs one frame per Step: pending Start calls, then Update on each started,
    /// active and enabled MonoBehaviour, then coroutines, the host's tick, deferred destroys and
    /// any pending scene load. Awake, OnEnable and OnDisable follow each object's active and
    /// enabled flags through Refresh, which stays idle while Clone builds a copy. Clone copies
    /// serialized fields and points references inside the copied tree at the new objects.
    /// </summary>
    static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int building;
        internal static int frame;
        internal static string pendingScene;

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static IEnumerable<GameObject> AllObjects() =>
            roots.ToList().SelectMany(r => r.transform.Walk()).Select(t => t.gameObject).Where(g => !g.destroyed);

        internal static void AddRoot(GameObject go)
        {
            if (go.template) return;
            if (!roots.Contains(go)) roots.Add(go);
            SetInWorld(go, true);
        }

        internal static void RemoveRoot(GameObject go) => roots.Remove(go);

        static void SetInWorld(GameObject go, bool v)
        {
            foreach (var t in go.transform.Walk()) t.gameObject.inWorld = v;
        }

        internal static void Reparented(GameObject go, bool was)
        {
            var p = go.transform.parentT;
            SetInWorld(go, p == null ? roots.Contains(go) : p.gameObject.inWorld);
            if (was != go.activeInHierarchy) Refresh(go);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (was != go.activeInHierarchy) Refresh(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject != null) RefreshOne(b);
        }

        internal static void Wake(Component c)
        {
            if (c is Behaviour b) RefreshOne(b);
        }

        /// <summary>Brings every behaviour under go in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building > 0) return;
            foreach (var t in go.transform.Walk())
                foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList())
                    RefreshOne(b);
        }

        static void RefreshOne(Behaviour b)
        {
            if (building > 0 || b.destroyed) return;
            var go = b.gameObject;
            if (go.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool on = go.activeInHierarchy && b.enabled && !b.destroyed;
            if (on && !b.enabledCalled)
            {
                b.enabledCalled = true;
                if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
                Call(b, "OnEnable");
            }
            else if (!on && b.enabledCalled)
            {
                b.enabledCalled = false;
                Call(b, "OnDisable");
            }
            if (!go.activeInHierarchy && b is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal static void FlushStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var b in list)
                {
                    if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        // ---- method calls by name ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static bool Call(Component target, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            try
            {
                var args = m.GetParameters().Length == 1 ? new[] { arg } : null;
                var r = m.Invoke(target, args);
                // Any method called here that returns an IEnumerator starts as a coroutine, Awake
                // and Update included, though Unity refuses coroutines for those two.
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            catch (ArgumentException ex) { Report(ex); }
            return true;
        }

        internal static void Report(Exception ex)
        {
            var where = (ex.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + (string.IsNullOrEmpty(where) ? "" : " (" + where + ")"));
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue)
        {
            if (!go.activeInHierarchy) return;
            bool found = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) found |= Call(mb, name, value, hasValue);
            if (!found) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var r in roots.ToList())
                {
                    if (r.destroyed || r.name != parts[0]) continue;
                    var t = parts.Length == 1 ? r.transform : r.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (immediate) DoDestroy(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void DoDestroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = go.transform.Walk().ToList();
                foreach (var t in all)
                    foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList())
                        if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
                foreach (var t in all)
                    foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList())
                        if (b.awoken) Call(b, "OnDestroy");
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                roots.Remove(go);
                foreach (var t in all)
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        internal static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DoDestroy(o);
            }
            if (pendingScene != null)
            {
                var s = pendingScene;
                pendingScene = null;
                // The scene loads within this Step, after the frame's destroys, so
                // AsyncOperation.isDone is true by the next frame, where Unity spreads an async
                // load over several frames.
                Host.LoadScene(s);
            }
        }

        // ---- frames ----
        internal static void Step()
        {
            // Update is the only per-frame message sent; FixedUpdate and LateUpdate never run
            // here, unlike Unity.
            frame++;
            Time.time += Time.deltaTime;
            FlushStarts();
            foreach (var b in AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (c.frame == frame) continue;
                // The 1e-4 margin absorbs float drift: with deltaTime 0.02, a 0.1 second wait
                // begun at time 1.0 resumes on the fifth step even if the time sums to 1.0999999.
                // Any other yielded value, a CustomYieldInstruction included, simply resumes on
                // the next frame, without Unity's keepWaiting check.
                if (c.waiting is WaitForSeconds && Time.time + 1e-4f < c.resumeAt) continue;
                if (c.waiting is Coroutine inner && !inner.done) continue;
                Advance(c);
            }
            Host.RaiseTick();
            EndOfFrame();
        }

        internal static void Reset()
        {
            foreach (var r in roots.ToList()) DoDestroy(r);
            roots.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); coroutines.Clear();
            pendingScene = null;
            frame = 0;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var c = new Coroutine { owner = mb };
            if (routine == null) { c.done = true; return c; }
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            mb.coroutines.Add(c);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.frame = frame;
            c.waiting = null;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Report(ex); moved = false; c.stack.Clear(); }
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; c.owner.coroutines.Remove(c); }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator e) { c.stack.Push(e); continue; }
                c.waiting = cur;
                if (cur is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        // ---- serialized fields ----
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (serialized.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(All).Where(x => !x.IsStatic && !x.IsInitOnly && !x.IsLiteral && !x.Attributes.HasFlag(FieldAttributes.NotSerialized)
                    && (x.IsPublic || x.IsDefined(typeof(SerializeField))) && Serializable(x.FieldType)));
            return serialized[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            // Lists of lists and arrays of arrays pass this check, though Unity serializes
            // neither.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // UnityEvents are left out of serialized fields and copies, whereas Unity serializes
            // an event's persistent listeners.
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t) || t.IsGenericType) return false;
            // Structs outside UnityEngine are never serialized here, while Unity also serializes
            // the game's own [Serializable] structs.
            if (t.IsValueType) return t.Namespace == "UnityEngine";
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.");
        }

        internal static void InitSerialized(object c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(c, Activator.CreateInstance(t));
                else if (!typeof(Object).IsAssignableFrom(t) && !t.IsValueType)
                {
                    var v = Activator.CreateInstance(t, true);
                    InitSerialized(v);
                    f.SetValue(c, v);
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
            }
            if (v.GetType().IsValueType) return v;
            var n = Activator.CreateInstance(v.GetType(), true);
            foreach (var f in SerializedFields(v.GetType())) f.SetValue(n, CopyValue(f.GetValue(v), map));
            return n;
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, Tuple<Vector3, Quaternion> at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject root;
            try
            {
                root = CloneTree(srcGo, map);
                foreach (var pair in map.ToList())
                {
                    if (!(pair.Key is Component sc) || sc is Transform) continue;
                    foreach (var f in SerializedFields(sc.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(sc), map));
                }
                root.name = srcGo.name + "(Clone)";
                var rt = root.transform;
                if (parent != null)
                {
                    Vector3 wp = rt.localPosition;
                    rt.parentT = parent;
                    parent.children.Add(rt);
                    if (worldStays && at == null) rt.position = wp;
                }
                else roots.Add(root);
                if (at != null) { rt.position = at.Item1; rt.rotation = at.Item2; }
                SetInWorld(root, parent == null || parent.gameObject.inWorld);
            }
            finally { building--; }
            Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, false) { activeSelfFlag = src.activeSelfFlag };
            map[src] = dst;
            var st = src.transform;
            var dt = (RectTransform)dst.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            dt.sizeDelta = ((RectTransform)st).sizeDelta;
            map[st] = dt;
            foreach (var c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = dst;
                dst.components.Add(n);
                map[c] = n;
            }
            foreach (var child in st.children)
            {
                if (child.destroyed) continue;
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = dt;
                dt.children.Add(cc.transform);
            }
            return dst;
        }
    }
}
