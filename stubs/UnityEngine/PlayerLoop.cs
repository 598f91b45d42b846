// Stands in for the engine's player loop: the scene roots, the engine messages (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy, OnApplicationPause), coroutines, Invoke, Destroy and
// Instantiate. The start and the tests drive it frame by frame in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives a simulated engine from static state that all callers share: the scene roots, running
    /// coroutines, pending invokes and pending destroys, with game time in now and a frame counter.
    /// Each Frame advances time and gives Start to behaviours that are live and not yet started. It
    /// then sends Update to the started ones, runs due invokes, resumes coroutines and carries out
    /// due destroys, in that order. Engine messages are found by reflection and cached per type,
    /// name and argument count, and are called through Call, which logs and keeps any exception
    /// instead of letting it escape. Activation and reparenting pass behaviours through
    /// EnabledChanged, and destruction clears the live flag itself, so OnEnable and OnDisable stay
    /// paired; Instantiate rebuilds the tree, then copies serialized fields with references into
    /// the tree pointed at the copies.
    /// </summary>
    public static class PlayerLoop
    {
        // Every exception game code threw into the engine, logged and then passed over.
        public static List<Exception> Exceptions = new List<Exception>();

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
        internal static double now;
        internal static long frameCount;
        const double Eps = 1e-5;

        class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
            public float repeat;
        }

        // ---- the loop ----

        // Builders make a root while it is inactive, then activate it here.
        public static void Activate(GameObject root) => root.SetActive(true);

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            now += deltaTime;
            var live = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Subtree(root, true))
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.live) live.Add(mb);
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.live || mb.started || mb.destroyed) continue;
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            foreach (MonoBehaviour mb in live)
                if (mb.live && mb.started && !mb.destroyed) Send(mb, "Update");
            RunInvokes();
            RunCoroutines();
            RunDestroys(false);
        }

        // Frames of `frame` seconds (the last one shortened) until `seconds` of game time have passed.
        public static void Run(float seconds, float frame = 0.05f)
        {
            double end = now + seconds;
            while (end - now > Eps) Frame((float)Math.Min(frame, end - now));
        }

        // OnApplicationPause(pause) to every behaviour of every object, inactive ones too.
        public static void SendApplicationPause(bool pause)
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Subtree(root, false))
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, "OnApplicationPause", pause);
        }

        // "Root/child/grandchild" from the scene roots, inactive objects included; null when none.
        public static GameObject Find(string path)
        {
            string[] steps = path.Split('/');
            Transform found = null;
            foreach (GameObject root in roots)
                if (root.name == steps[0]) { found = root.transform; break; }
            for (int i = 1; i < steps.Length && found != null; i++)
                found = Step(found, steps[i]);
            return found == null ? null : found.gameObject;
        }

        // Where several siblings share a name (pooled clones), the first active one, else the first.
        static Transform Step(Transform parent, string name)
        {
            Transform first = null;
            foreach (Transform child in parent)
            {
                if (child.gameObject.name != name) continue;
                if (child.gameObject.activeSelf) return child;
                if (first == null) first = child;
            }
            return first;
        }

        // Destroys every object now and starts over from an empty scene at time 0.
        public static void DestroyAll()
        {
            foreach (GameObject root in roots.ToArray()) DestroyObject(root);
            RunDestroys(true);
            roots.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            Exceptions.Clear();
            Debug.History.Clear();
            now = 0;
            frameCount = 0;
            Time.deltaTime = 0;
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // The instance method of that name and parameter count, any visibility, in the class or its
        // bases (the nearest one wins).
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methodCache.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
            methodCache[(type, name, argc)] = found;
            return found;
        }

        static object Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            return m == null ? null : Call(mb, m, args);
        }

        // Every call into game code: an exception is logged and kept, and the engine goes on.
        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Debug.LogException(e);
            Exceptions.Add(e);
        }

        // ---- activation ----

        // The object and its descendants in hierarchy order (parent first, children in order);
        // with activeOnly, only those active in the hierarchy.
        internal static List<GameObject> Subtree(GameObject top, bool activeOnly)
        {
            var list = new List<GameObject>();
            if (!activeOnly || top.activeInHierarchy) AddSubtree(top, activeOnly, list);
            return list;
        }

        static void AddSubtree(GameObject go, bool activeOnly, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
                if (!activeOnly || child.gameObject.mActive) AddSubtree(child.gameObject, activeOnly, list);
        }

        // Every pending Awake in the newly active hierarchy, then OnEnable for the enabled behaviours.
        internal static void ActivateTree(GameObject top)
        {
            List<GameObject> objs = Subtree(top, true);
            foreach (GameObject go in objs)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.awoken = true;
                        Send(mb, "Awake");
                    }
            foreach (GameObject go in objs)
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b) EnabledChanged(b);
        }

        // OnDisable for the behaviours that were running; their coroutines stop.
        internal static void DeactivateTree(GameObject top)
        {
            foreach (GameObject go in Subtree(top, false))
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b) EnabledChanged(b);
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                }
        }

        // Brings a behaviour's OnEnable/OnDisable state in line with enabled and the hierarchy.
        internal static void EnabledChanged(Behaviour b)
        {
            if (b.destroyed || b.gameObject == null) return;
            var mb = b as MonoBehaviour;
            bool run = b.mEnabled && b.gameObject.activeInHierarchy && (mb == null || mb.awoken);
            if (run && !b.live)
            {
                b.live = true;
                if (mb != null) Send(mb, "OnEnable");
            }
            else if (!run && b.live)
            {
                b.live = false;
                if (mb != null) Send(mb, "OnDisable");
            }
        }

        // A component added to an object active in the hierarchy: Awake, then OnEnable.
        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (c is Behaviour b) EnabledChanged(b);
        }

        internal static void Reparent(Transform t, Transform p)
        {
            if (ReferenceEquals(t.mParent, p)) return;
            GameObject go = t.gameObject;
            bool was = go.activeInHierarchy;
            if (t.mParent != null) t.mParent.children.Remove(t);
            else roots.Remove(go);
            t.mParent = p;
            if (p != null) p.children.Add(t);
            else if (!go.isTemplate && !go.destroyed) roots.Add(go);
            bool isNow = go.activeInHierarchy;
            if (!was && isNow) ActivateTree(go);
            else if (was && !isNow) DeactivateTree(go);
        }

        // ---- coroutines ----

        // Runs the coroutine until it yields something to wait for, or ends.
        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; break; }
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wakeFrame = frameCount + 1;
                co.wakeTime = y is WaitForSeconds w ? now + w.seconds : 0;
                if (y is Coroutine other && !other.done) co.waitFor = other;
                return;
            }
            coroutines.Remove(co);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) { coroutines.Remove(co); continue; }
                if (frameCount < co.wakeFrame || now + Eps < co.wakeTime) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            MethodInfo m = FindMethod(owner.GetType(), name, 0);
            if (m == null)
            {
                Debug.Log("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = owner, method = m, due = now + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name == null || i.method.Name == name));
        }

        // Due invokes, once a frame each; they run while the object is inactive, not once destroyed.
        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (now + Eps < inv.due) continue;
                if (inv.repeat > 0) inv.due += inv.repeat;
                else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add((obj, now + delay));
        }

        // Destroys what is due (everything when all is set); destroys asked for meanwhile that are
        // due too follow at once.
        static void RunDestroys(bool all)
        {
            while (true)
            {
                var due = pendingDestroys.FindAll(p => all || now + Eps >= p.due);
                if (due.Count == 0) return;
                pendingDestroys.RemoveAll(p => all || now + Eps >= p.due);
                foreach (var p in due) DestroyNow(p.obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go) DestroyObject(go);
            else if (obj is Transform) Debug.Log("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        // OnDisable for what was running, OnDestroy for what had woken, children too; then detached.
        static void DestroyObject(GameObject top)
        {
            if (top.destroyed || top.destroying) return;
            List<GameObject> all = Subtree(top, false);
            foreach (GameObject go in all) go.destroying = true;
            foreach (GameObject go in all)
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.live)
                    {
                        b.live = false;
                        if (b is MonoBehaviour mb) Send(mb, "OnDisable");
                    }
            foreach (GameObject go in all)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
            Transform t = top.transform;
            if (t.mParent != null) t.mParent.children.Remove(t);
            else roots.Remove(top);
            t.mParent = null;
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) Forget(mb);
                }
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.live)
            {
                b.live = false;
                if (b is MonoBehaviour m) Send(m, "OnDisable");
            }
            if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is MonoBehaviour gone) Forget(gone);
        }

        static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            CancelInvokes(mb, null);
        }

        // ---- instantiate ----

        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneTree(go, null);
            if (original is Component c)
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CloneTree(c.gameObject, map);
                return (Object)map[c];
            }
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // A new root copy of the tree with its active flags; fields pointing into the tree point at
        // the copies. Runs Awake/OnEnable before returning when the copy is active.
        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            map = map ?? new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject top = Build(original, null, map);
            top.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map, 0);
            roots.Add(top);
            if (top.mActive) ActivateTree(top);
            return top;
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { mActive = src.mActive };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            if (parent != null)
            {
                go.transform.mParent = parent;
                parent.children.Add(go.transform);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).mEnabled = b.mEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children) Build(child.gameObject, go.transform, map);
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // The fields the engine would serialize: public or [SerializeField], instance, not readonly
        // or [NonSerialized], of a serializable type; declared in the class or its bases.
        static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        list.Add(f);
            fieldCache[type] = list;
            return list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, MapValue(f.GetValue(src), map, depth));
        }

        // Engine objects inside the cloned tree become their copies; lists, arrays and serializable
        // classes are copied with their elements mapped the same way.
        static object MapValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                var a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(MapValue(a.GetValue(i), map, depth), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(MapValue(e, map, depth));
                return l;
            }
            // Plain serializable classes nested seven or more levels deep are not copied here: the
            // clone shares the original instance. Unity instead copies such classes down to its
            // serialization depth limit of ten.
            if (t.IsClass && t != typeof(string) && depth < 7 && Serializable(t)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
