// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent<T0, T1>, an event with 2 argument(s) whose listeners Invoke calls.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0, T1>)d)(arg0, arg1);
            }
        }
    }
}
