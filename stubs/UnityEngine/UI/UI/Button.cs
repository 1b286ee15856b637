// Stand-in for the Unity engine (UnityEngine.UI): Button, a control whose onClick listeners run when it is clicked.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent clicked = new ButtonClickedEvent();

        /// <summary>A left click on an active, interactable button runs its onClick listeners.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (CanReact())
            {
                clicked.Invoke();
            }
        }
    }
}
