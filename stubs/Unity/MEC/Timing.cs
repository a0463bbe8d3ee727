// Stand-in for More Effective Coroutines (MEC) (no Unity engine here): Timing runs IEnumerator<float> coroutines from
// Engine's frame loop. A yielded float is the game time to resume at; WaitUntilDone waits for an AsyncOperation.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public struct CoroutineHandle
    {
        internal readonly int id;
        internal CoroutineHandle(int id) { this.id = id; }
    }

    public class Timing
    {
        internal class Routine { public IEnumerator<float> e; public string tag; public double resumeAt; public Func<bool> waitWhile; public bool dead; public int stepFrame; }
        internal static readonly List<Routine> running = new List<Routine>();
        static int nextId;
        static Func<bool> replacement;

        static float LocalTime { get { return (float)Engine.time; } }
        public static float WaitForOneFrame { get { return float.NegativeInfinity; } }
        public static float WaitForSeconds(float waitTime) { return LocalTime + waitTime; }
        public static float WaitUntilDone(AsyncOperation operation)
        {
            if (operation == null || operation.isDone) return WaitForOneFrame;
            replacement = () => !operation.isDone;
            return float.NaN;
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) { return RunCoroutine(coroutine, null); }
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag)
        {
            if (coroutine == null) return new CoroutineHandle();
            var r = new Routine { e = coroutine, tag = tag };
            running.Add(r);
            Step(r);
            return new CoroutineHandle(++nextId);
        }

        public static int KillCoroutines(string tag)
        {
            int n = 0;
            foreach (Routine r in running) if (r.tag == tag && !r.dead) { r.dead = true; n++; }
            return n;
        }

        internal static void KillAll() { running.Clear(); replacement = null; }

        internal static void UpdateAll()
        {
            foreach (Routine r in running.ToArray()) if (!r.dead && r.stepFrame != Engine.frameCount) Step(r);
            running.RemoveAll(r => r.dead);
        }

        static void Step(Routine r)
        {
            if (r.waitWhile != null) { if (r.waitWhile()) return; r.waitWhile = null; }
            else if (Engine.time < r.resumeAt - 1e-6) return;
            bool more;
            replacement = null;
            r.stepFrame = Engine.frameCount;
            try { more = r.e.MoveNext(); }
            catch (Exception ex) { Debug.LogException(ex); more = false; }
            if (!more || r.dead) { r.dead = true; return; }
            float v = r.e.Current;
            if (float.IsNaN(v)) { r.waitWhile = replacement; r.resumeAt = Engine.time; }
            else r.resumeAt = v;
            replacement = null;
        }
    }
}
