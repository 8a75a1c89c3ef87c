// Part of the stand-in of the Unity engine: coroutines and the yield instructions they wait on.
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

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Coroutines.Wait wait;
        internal int waitFrame;       // frame in which the wait began
        internal double waitUntil;    // game time, for WaitForSeconds
        internal Coroutine waitFor;   // for a yielded Coroutine
    }

    internal static class Coroutines
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Coroutine }

        internal static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            running.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            c.owner.coroutines.Remove(c);
            running.Remove(c);
        }

        /// <summary>Runs the coroutine to its next yield (nested enumerators run in place).</summary>
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, c.owner); Stop(c); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Stop(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFrame = Time.frame;
                c.waitFor = null;
                if (y is WaitForSeconds s) { c.wait = Wait.Seconds; c.waitUntil = Time.timeD + s.seconds; }
                else if (y is WaitForFixedUpdate) c.wait = Wait.Fixed;
                else if (y is WaitForEndOfFrame) c.wait = Wait.EndOfFrame;
                else if (y is Coroutine other) { c.wait = Wait.Coroutine; c.waitFor = other; }
                else c.wait = Wait.Frame;
                return;
            }
        }

        /// <summary>Resumes the coroutines whose wait ended: the Update phase handles frames, seconds and
        /// other coroutines; the fixed step and the end of the frame handle theirs. Each resumes once a pass.</summary>
        public static void Resume(Wait phase)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || c.owner.destroyed) continue;
                bool ready;
                switch (c.wait)
                {
                    case Wait.Frame: ready = phase == Wait.Frame && c.waitFrame < Time.frame; break;
                    case Wait.Seconds: ready = phase == Wait.Frame && c.waitFrame < Time.frame && Time.timeD >= c.waitUntil - 1e-6; break;
                    case Wait.Coroutine: ready = phase == Wait.Frame && c.waitFor.done; break;
                    // A WaitForFixedUpdate wait resumes in the fixed phase, which Engine.Step runs
                    // before Physics.Simulate. In Unity such coroutines resume after the internal
                    // physics update.
                    default: ready = c.wait == phase; break;
                }
                if (ready) Advance(c);
            }
        }

        public static void Clear()
        {
            foreach (Coroutine c in running.ToArray()) Stop(c);
        }
    }
}
