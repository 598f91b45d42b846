// Stands in for the engine's Component, Behaviour and MonoBehaviour (coroutines and Invoke), with
// the yield instructions WaitForSeconds and Coroutine.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;
        internal bool live;     // OnEnable has run and OnDisable is still owed

        // Turning it on or off runs OnEnable or OnDisable when its object is active in the hierarchy.
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                PlayerLoop.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the routine to its first yield at once; the player loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            PlayerLoop.coroutines.Add(co);
            PlayerLoop.Step(co);
            return co;
        }

        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
            PlayerLoop.coroutines.Remove(routine);
        }

        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => PlayerLoop.CancelInvokes(this, null);

        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvokes(this, methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal long wakeFrame;    // resumes no earlier than this frame
        internal double wakeTime;   // ... and no earlier than this game time
        internal Coroutine waitFor; // ... and not before this one has finished
    }
}
