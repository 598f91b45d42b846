// Stands in for the engine's Transform: the parent/child tree with local position, scale and
// rotation (kept as euler angles; there is no world composition).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 eulerAngles
        {
            get { return localEulerAngles; }
            set { localEulerAngles = value; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        // Setting it keeps the local values; null makes the object a scene root again.
        public Transform parent
        {
            get { return mParent; }
            set { PlayerLoop.Reparent(this, value); }
        }

        public void SetParent(Transform p) => PlayerLoop.Reparent(this, p);

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // "a/b/c" below this transform, inactive children included; null when absent.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // Over a copy: the children may change while they are walked.
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
