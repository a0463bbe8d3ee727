// Stand-in for Unity's UnityEngine.MonoBehaviour, coroutines and yield instructions (no Unity engine here):
// lifecycle messages are found by reflection and called by Engine's frame loop; coroutines step after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.time + Math.Max(0f, time) });
        }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float prog;
        Action<AsyncOperation> onCompleted;
        public virtual bool isDone { get { return done; } }
        public virtual float progress { get { return prog; } }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else onCompleted += value; }
            remove { onCompleted -= value; }
        }
        // Marks the operation done and fires completed (used by the stand-in's loaders).
        protected internal void Complete()
        {
            done = true; prog = 1f;
            Action<AsyncOperation> c = onCompleted; onCompleted = null;
            if (c != null) c(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal bool finished;
        internal int stepFrame;
        object waitOn;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Add(routine); }

        // True while the coroutine should not advance this frame.
        bool Waiting()
        {
            switch (waitOn)
            {
                case null: return false;
                case WaitForSeconds _: return Engine.time < resumeAt - 1e-6;
                case AsyncOperation op: return !op.isDone;
                case Coroutine c: return !c.finished;
                case CustomYieldInstruction y: return y.keepWaiting;
                default: return false;
            }
        }

        internal void Step()
        {
            if (finished || Waiting()) return;
            waitOn = null;
            stepFrame = Engine.frameCount;
            while (!finished && stack.Count > 0)
            {
                IEnumerator top = stack[stack.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); finished = true; break; }
                if (!more) { stack.RemoveAt(stack.Count - 1); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Add(nested); continue; }
                waitOn = y;
                if (y is WaitForSeconds w) resumeAt = Engine.time + w.seconds;
                return;
            }
            finished = true;
        }
    }
}
