// Stand-in for the Unity engine (UnityEngine.Events): UnityEventBase, the listener list shared by all UnityEvents.
// Listeners are really kept and really called, in the order they were added.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        // Listeners added by code are not part of the saved object, so a copy made by Instantiate starts without them,
        // as in the engine. They are kept beside the event instead of in a field, because Instantiate copies every
        // field of an engine object.
        private static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> Listeners =
            new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        private List<Delegate> ListenerList
        {
            get { return Listeners.GetValue(this, _ => new List<Delegate>()); }
        }

        /// <summary>
        /// A copy of the listeners, so that a listener may add or remove listeners while the event runs.
        /// </summary>
        protected Delegate[] Snapshot()
        {
            return ListenerList.ToArray();
        }
    }
}
