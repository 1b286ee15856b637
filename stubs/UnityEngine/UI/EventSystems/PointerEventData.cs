// Stand-in for the Unity engine (UnityEngine.EventSystems): PointerEventData, a mouse or touch event given to pointer handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public InputButton button { get; set; }
        public Vector2 position { get; set; }

        /// <summary>The object the pointer is over.</summary>
        public GameObject pointerEnter { get; set; }
        /// <summary>Every object the pointer is over, innermost first.</summary>
        public List<GameObject> hovered;
    }
}
