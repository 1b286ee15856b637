// Stand-in for the Unity engine (UnityEngine): the coroutine runner. Internal helper of the
// player loop. A coroutine runs at once up to its first yield; a yielded IEnumerator (also a
// CustomYieldInstruction, WaitUntil, WaitWhile) runs nested, and its parent goes on as soon as it
// ends. null and unknown values wait one frame, WaitForSeconds waits in scaled time, and
// WaitForEndOfFrame, WaitForFixedUpdate and a yielded Coroutine wait for their moment.
// Coroutines stop when their behaviour is destroyed or its GameObject is deactivated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class CoroutineScheduler
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static bool s_InEndOfFrame;

        /// <summary>
        /// Start checks neither whether the owner's GameObject is active nor whether the owner is
        /// destroyed before running the first step; Unity's StartCoroutine logs an error and starts
        /// nothing on an inactive GameObject.
        /// </summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            s_All.Add(c);
            owner.m_RunningCoroutines++;
            Step(c);
            return c;
        }

        static void Finish(Coroutine c)
        {
            if (c.m_Done) return;
            c.m_Done = true;
            c.m_Owner.m_RunningCoroutines--;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine c in s_All)
            {
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner) && ReferenceEquals(c.m_Root, routine)) Finish(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, owner)) Finish(routine);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (owner.m_RunningCoroutines <= 0) return;
            foreach (Coroutine c in s_All)
            {
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner)) Finish(c);
            }
        }

        /// <summary>Runs the coroutine until it yields something that makes it wait, or ends.</summary>
        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0)
                {
                    Finish(c);
                    return;
                }
                IEnumerator top = c.m_Stack[c.m_Stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Finish(c);
                    PlayerLoopStandIn.ReportException(e, c.m_Owner);
                    return;
                }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.RemoveAt(c.m_Stack.Count - 1);
                    continue;
                }
                object yielded = top.Current;
                switch (yielded)
                {
                    case WaitForSeconds w:
                        c.m_Wait = Coroutine.WaitKind.Seconds;
                        c.m_WaitFrame = Time.s_FrameCount + 1;
                        c.m_WaitTime = Time.s_Time + w.m_Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        c.m_Wait = Coroutine.WaitKind.EndOfFrame;
                        c.m_WaitFrame = s_InEndOfFrame ? Time.s_FrameCount + 1 : Time.s_FrameCount;
                        return;
                    case WaitForFixedUpdate _:
                        c.m_Wait = Coroutine.WaitKind.FixedUpdate;
                        c.m_WaitFixedStep = Time.s_FixedStepCount + 1;
                        return;
                    case Coroutine other:
                        if (other.m_Done) continue;
                        c.m_Wait = Coroutine.WaitKind.OtherCoroutine;
                        c.m_WaitFor = other;
                        return;
                    case IEnumerator nested:
                        c.m_Stack.Add(nested);
                        continue;
                    default:
                        c.m_Wait = Coroutine.WaitKind.NextFrame;
                        c.m_WaitFrame = Time.s_FrameCount + 1;
                        return;
                }
            }
        }

        static bool OwnerAlive(Coroutine c)
        {
            MonoBehaviour o = c.m_Owner;
            if (!o.m_Destroyed && o.m_GameObject != null && o.m_GameObject.activeInHierarchy) return true;
            Finish(c);
            return false;
        }

        /// <summary>After Update: resumes coroutines waiting for the next frame, for seconds, or for another coroutine.</summary>
        internal static void RunFramePhase()
        {
            for (int i = 0; i < s_All.Count; i++)
            {
                Coroutine c = s_All[i];
                if (c.m_Done || !OwnerAlive(c)) continue;
                bool ready;
                switch (c.m_Wait)
                {
                    case Coroutine.WaitKind.NextFrame:
                        ready = Time.s_FrameCount >= c.m_WaitFrame;
                        break;
                    case Coroutine.WaitKind.Seconds:
                        ready = Time.s_FrameCount >= c.m_WaitFrame && Time.s_Time >= c.m_WaitTime;
                        break;
                    case Coroutine.WaitKind.OtherCoroutine:
                        ready = c.m_WaitFor.m_Done;
                        break;
                    default:
                        ready = false;
                        break;
                }
                if (ready) Step(c);
            }
        }

        internal static void RunFixedPhase()
        {
            for (int i = 0; i < s_All.Count; i++)
            {
                Coroutine c = s_All[i];
                if (c.m_Done || c.m_Wait != Coroutine.WaitKind.FixedUpdate || !OwnerAlive(c)) continue;
                if (Time.s_FixedStepCount >= c.m_WaitFixedStep) Step(c);
            }
        }

        internal static void RunEndOfFrame()
        {
            s_InEndOfFrame = true;
            try
            {
                for (int i = 0; i < s_All.Count; i++)
                {
                    Coroutine c = s_All[i];
                    if (c.m_Done || c.m_Wait != Coroutine.WaitKind.EndOfFrame || !OwnerAlive(c)) continue;
                    if (Time.s_FrameCount >= c.m_WaitFrame) Step(c);
                }
            }
            finally
            {
                s_InEndOfFrame = false;
            }
        }

        internal static void Compact() => s_All.RemoveAll(c => c.m_Done);

        internal static void Clear()
        {
            foreach (Coroutine c in s_All) Finish(c);
            s_All.Clear();
        }
    }
}
