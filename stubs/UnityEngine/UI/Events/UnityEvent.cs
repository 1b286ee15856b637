// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent, an event without arguments whose listeners Invoke calls.
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke()
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }
}
