// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent<T0, T1, T2>, an event with 3 argument(s) whose listeners Invoke calls.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
            }
        }
    }
}
