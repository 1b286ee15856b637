// Stand-in for the Unity engine (UnityEngine): Coroutine, the handle StartCoroutine returns.
// Another coroutine can yield it to wait until it has finished. Holds the running state: the
// stack of nested IEnumerators and what the coroutine is waiting for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            FixedUpdate,
            OtherCoroutine,
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal bool m_Done;
        internal WaitKind m_Wait;
        internal int m_WaitFrame;
        internal double m_WaitTime;
        internal long m_WaitFixedStep;
        internal Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            m_Owner = owner;
            m_Root = root;
            m_Stack.Add(root);
        }
    }
}
