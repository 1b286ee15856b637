// Stand-in for the Unity engine (UnityEngine.EventSystems): ExecuteEvents, which sends an event to the handlers on an object.
// This is how a click, press or hover reaches UI components here (no input module casts rays): the caller names the
// target object and the event, and every active handler of that kind on the object is called.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler =
            (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler =
            (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler =
            (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler =
            (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            return data as T;
        }

        /// <summary>
        /// Calls functor on every active handler of kind T on target. Returns whether any handler was found.
        /// Entering or leaving an object also moves what the current event system counts as under the pointer.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            if (target == null)
            {
                return false;
            }
            NotePointerMove(target, eventData, functor);
            List<T> handlers = GetHandlers<T>(target);
            foreach (T handler in handlers)
            {
                functor(handler, eventData);
            }
            return handlers.Count > 0;
        }

        private static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
        {
            List<T> result = new List<T>();
            if (!target.activeInHierarchy)
            {
                return result;
            }
            foreach (Component component in target.GetComponents<Component>())
            {
                if (!(component is T handler))
                {
                    continue;
                }
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                result.Add(handler);
            }
            return result;
        }

        private static void NotePointerMove<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
        {
            PointerEventData pointer = eventData as PointerEventData;
            EventSystem system = EventSystem.current;
            if ((object)functor == pointerEnterHandler)
            {
                if (pointer != null)
                {
                    pointer.pointerEnter = target;
                }
                if (system != null)
                {
                    system.SetPointerOver(target);
                }
            }
            else if ((object)functor == pointerExitHandler)
            {
                if (pointer != null && pointer.pointerEnter == target)
                {
                    pointer.pointerEnter = null;
                }
                if (system != null && system.PointerOver == target)
                {
                    system.SetPointerOver(null);
                }
            }
        }
    }
}
