// Stands in for the engine's GameObject: a named node with a Transform and components, active or
// not, that runs the engine messages of its behaviours as it is activated.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool mActive = true;
        internal bool destroying;
        internal bool isTemplate;   // a Resources prefab template: never a scene root

        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (root) PlayerLoop.roots.Add(this);
        }

        public bool activeSelf => mActive;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.mParent)
                    if (!t.gameObject.mActive) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || mActive == value) return;
            bool was = activeInHierarchy;
            mActive = value;
            bool now = activeInHierarchy;
            if (!was && now) PlayerLoop.ActivateTree(this);
            else if (was && !now) PlayerLoop.DeactivateTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in PlayerLoop.Subtree(this, true))
                foreach (Component c in go.components)
                    if (c is T t) return t;
            return default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (GameObject go in PlayerLoop.Subtree(this, !includeInactive))
                foreach (Component c in go.components)
                    if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // On an object active in the hierarchy its Awake and OnEnable run at once; otherwise they
        // wait for the activation.
        public T AddComponent<T>() where T : Component
        {
            T c = (T)System.Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) PlayerLoop.Wake(c);
            return c;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        // Calls the method (any visibility) on every behaviour of this object that has it, with value
        // as its argument (or none when it takes none).
        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = PlayerLoop.FindMethod(mb.GetType(), methodName, 1);
                if (m != null) { found = true; PlayerLoop.Call(mb, m, value); continue; }
                m = PlayerLoop.FindMethod(mb.GetType(), methodName, 0);
                if (m != null) { found = true; PlayerLoop.Call(mb, m); }
            }
            if (!found) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }
}
