// Stands in for the engine's Object: the base of every engine object, with the engine's null rules
// (a destroyed object compares equal to null and is false), Instantiate, Destroy and lookups.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName = "";

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        static bool Dead(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            if (da || db) return da && db;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !Dead(o);

        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original) => PlayerLoop.Clone(original);
        public static T Instantiate<T>(T original) where T : Object => (T)PlayerLoop.Clone(original);

        // Done at the end of the frame (or t seconds of game time later).
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!Dead(obj)) PlayerLoop.ScheduleDestroy(obj, t);
        }

        // There is only one scene here: nothing is unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        // The first component of that type on an object active in the hierarchy, from the roots down.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in PlayerLoop.roots.ToArray())
            {
                foreach (GameObject go in PlayerLoop.Subtree(root, true))
                {
                    if (go is T g) return g;
                    foreach (Component c in go.components)
                        if (c is T t) return t;
                }
            }
            return null;
        }
    }
}
