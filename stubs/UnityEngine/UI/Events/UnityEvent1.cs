// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent<T0>, an event with 1 argument(s) whose listeners Invoke calls.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
