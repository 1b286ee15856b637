// Stand-in for the Unity engine (UnityEngine): CustomYieldInstruction, a yield instruction that
// keeps the coroutine waiting, checked once a frame, while keepWaiting is true.
using System.Collections;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset() { }
    }
}
