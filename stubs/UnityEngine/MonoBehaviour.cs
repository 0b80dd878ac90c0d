// Stand-in of the Unity engine's MonoBehaviour: Invoke, InvokeRepeating and coroutines on the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of iterators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float waitUntil;
        WWW waitWww;
        Coroutine waitCoroutine;
        int lastFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.routine = routine; this.methodName = methodName;
            stack.Push(routine);
        }

        /// <summary>
        /// Runs until the next yield whose wait is not over. An exception ends the coroutine and
        /// is logged, as in Unity.
        /// </summary>
        internal void Step()
        {
            try { Run(); }
            catch (Exception e) { done = true; Debug.LogException(e); }
        }

        void Run()
        {
            if (done || lastFrame == Time.frameCount) return;
            if (Time.time < waitUntil) return;
            if (waitWww != null && !waitWww.isDone) return;
            if (waitCoroutine != null && !waitCoroutine.done) return;
            waitWww = null; waitCoroutine = null;
            lastFrame = Time.frameCount;
            while (stack.Count > 0 && !done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                if (cur is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                else if (cur is WWW www) waitWww = www;
                else if (cur is Coroutine c) waitCoroutine = c;
                return;
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.Invoke(this, methodName, value) as IEnumerator;
            // A missing or non-coroutine method throws here, while Unity logs an error that the
            // coroutine couldn't be started and does not throw.
            if (routine == null) throw new ArgumentException("no coroutine named " + methodName + " on " + GetType().Name);
            return Begin(routine, methodName);
        }
        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
        internal void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines) if (which(c)) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }
        internal void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Step();
            coroutines.RemoveAll(c => c.done);
        }
    }
}
