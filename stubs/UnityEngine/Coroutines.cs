// Stand-in for the Unity engine API used by src: coroutines and what they wait on
// (YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// AsyncOperation). Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal Coroutine m_Parent;               // set for a nested IEnumerator run by its parent
        internal bool m_Done;
        internal Coroutines.Wait m_Wait;
        internal int m_WaitFrame;
        internal double m_Until;
        internal long m_WaitFixedStep;
        internal object m_WaitObject;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine()
        {
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // A scene load in progress (or an operation already done). Held at 0.9 while scene
    // activation is not allowed.
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        bool m_AllowSceneActivation = true;

        internal AsyncOperation()
        {
        }

        public bool isDone { get { return m_IsDone; } }

        public bool allowSceneActivation
        {
            get { return m_AllowSceneActivation; }
            set { m_AllowSceneActivation = value; }
        }
    }

    internal static class Coroutines
    {
        internal enum Wait { None, NextFrame, Seconds, FixedUpdate, EndOfFrame, Routine, Www, Async }

        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static long s_FixedSteps;
        static bool s_InEndOfFrame;

        internal static void Reset()
        {
            foreach (Coroutine c in s_All) c.m_Done = true;
            s_All.Clear();
            s_FixedSteps = 0;
            s_InEndOfFrame = false;
        }

        // Runs the routine up to its first yield at once.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName, Coroutine parent)
        {
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Routine = routine;
            c.m_MethodName = methodName;
            c.m_Parent = parent;
            s_All.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                bool more;
                try
                {
                    more = c.m_Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (c.m_Done) return;
                if (!more)
                {
                    Finish(c);
                    return;
                }
                if (!SetWait(c, c.m_Routine.Current)) return;
            }
        }

        // Records what the coroutine waits for; true when it can go on at once.
        static bool SetWait(Coroutine c, object yielded)
        {
            c.m_WaitFrame = Time.s_FrameCount;
            c.m_WaitObject = null;
            if (yielded == null)
            {
                c.m_Wait = Wait.NextFrame;
            }
            else if (yielded is WaitForSeconds)
            {
                c.m_Wait = Wait.Seconds;
                c.m_Until = Time.s_Time + ((WaitForSeconds)yielded).m_Seconds;
            }
            else if (yielded is WaitForFixedUpdate)
            {
                c.m_Wait = Wait.FixedUpdate;
                c.m_WaitFixedStep = s_FixedSteps;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                c.m_Wait = Wait.EndOfFrame;
                c.m_WaitFrame = EngineHost.s_InFrame && !s_InEndOfFrame ? Time.s_FrameCount : Time.s_FrameCount + 1;
            }
            else if (yielded is Coroutine)
            {
                Coroutine other = (Coroutine)yielded;
                if (other.m_Done) return true;
                c.m_Wait = Wait.Routine;
                c.m_WaitObject = other;
                // Several coroutines can wait on one Coroutine here, and Finish resumes every one
                // of them when it ends; Unity lets only one coroutine wait on a given Coroutine
                // and logs an error for a second.
                other.m_Waiters.Add(c);
            }
            else if (yielded is IEnumerator)
            {
                Coroutine child = Start(c.m_Owner, (IEnumerator)yielded, null, c);
                if (child.m_Done) return true;
                c.m_Wait = Wait.Routine;
                c.m_WaitObject = child;
                child.m_Waiters.Add(c);
            }
            else if (yielded is WWW)
            {
                c.m_Wait = Wait.Www;
                c.m_WaitObject = yielded;
            }
            else if (yielded is AsyncOperation)
            {
                c.m_Wait = Wait.Async;
                c.m_WaitObject = yielded;
            }
            else
            {
                // Any other value waits one frame.
                c.m_Wait = Wait.NextFrame;
            }
            return false;
        }

        // Ran to its end: those waiting on it go on at once.
        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            Coroutine[] waiters = c.m_Waiters.ToArray();
            c.m_Waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (w.m_Done || w.m_WaitObject != c) continue;
                w.m_Wait = Wait.None;
                w.m_WaitObject = null;
                Step(w);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_All)
                if (c.m_Owner == (object)owner) c.m_Done = true;
        }

        static void RunPhase(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Done || !ready(c)) continue;
                c.m_Wait = Wait.None;
                c.m_WaitObject = null;
                Step(c);
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        // After Update: yield null, WaitForSeconds, nested coroutines, WWW, AsyncOperation.
        internal static void RunUpdatePhase()
        {
            int frame = Time.s_FrameCount;
            double now = Time.s_Time;
            RunPhase(c =>
            {
                switch (c.m_Wait)
                {
                    case Wait.NextFrame: return frame > c.m_WaitFrame;
                    case Wait.Seconds: return frame > c.m_WaitFrame && now >= c.m_Until - Time.Epsilon;
                    case Wait.Routine: return ((Coroutine)c.m_WaitObject).m_Done;
                    case Wait.Www: return frame > c.m_WaitFrame && ((WWW)c.m_WaitObject).isDone;
                    case Wait.Async: return frame > c.m_WaitFrame && ((AsyncOperation)c.m_WaitObject).isDone;
                    default: return false;
                }
            });
        }

        // After each physics step.
        internal static void BeginFixedStep()
        {
            s_FixedSteps++;
        }

        internal static void RunFixedPhase()
        {
            long step = s_FixedSteps;
            RunPhase(c => c.m_Wait == Wait.FixedUpdate && step > c.m_WaitFixedStep);
        }

        internal static void RunEndOfFramePhase()
        {
            int frame = Time.s_FrameCount;
            s_InEndOfFrame = true;
            try
            {
                RunPhase(c => c.m_Wait == Wait.EndOfFrame && frame >= c.m_WaitFrame);
            }
            finally
            {
                s_InEndOfFrame = false;
            }
        }
    }
}
