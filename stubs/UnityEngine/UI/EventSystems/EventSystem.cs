// Stand-in for the Unity engine (UnityEngine.EventSystems): EventSystem, which keeps the selected UI object and what the
// pointer is over. Nothing is drawn or ray cast here: the pointer is over whatever pointer-enter events (sent with
// ExecuteEvents) last said it entered.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        private GameObject pointerOver;

        /// <summary>The event system in use: the first one enabled, unless another was set.</summary>
        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
            set
            {
                systems.Remove(value);
                if (value != null)
                {
                    systems.Insert(0, value);
                }
            }
        }

        private void OnEnable()
        {
            if (!systems.Contains(this))
            {
                systems.Add(this);
            }
        }

        private void OnDisable()
        {
            systems.Remove(this);
        }

        /// <summary>Called by ExecuteEvents when a pointer enters (target set) or leaves (null) a UI object.</summary>
        internal void SetPointerOver(GameObject target)
        {
            pointerOver = target;
        }

        internal GameObject PointerOver
        {
            get { return pointerOver; }
        }
    }
}
