using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the game's own buttons: keeps the enabled and hover state and passes pointer down and
/// click on to code actions (which get the button itself) and to the inspector event. Subclasses
/// draw the state in UpdateSelected.
/// </summary>
public class UIButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] public UnityEvent eventClick = null;

    public Action<UIButton> ActionOnPointerClick;
    public Action<UIButton> ActionOnPointerDown;

    public bool IsEnabled = true;
    protected bool isPointerIn = false;

    public virtual void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        UpdateSelected();
    }

    /// <summary>
    /// Draws the current enabled, hover and selection state; the base button has nothing to draw.
    /// </summary>
    public virtual void UpdateSelected()
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (IsEnabled && ActionOnPointerDown != null)
        {
            ActionOnPointerDown(this);
        }
        UpdateSelected();
    }

    /// <summary>
    /// A disabled button ignores the click but still redraws, since handlers may change its state.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (IsEnabled)
        {
            if (ActionOnPointerClick != null)
            {
                ActionOnPointerClick(this);
            }
            if (eventClick != null)
            {
                eventClick.Invoke();
            }
        }
        UpdateSelected();
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        isPointerIn = true;
        UpdateSelected();
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
        UpdateSelected();
    }

    protected virtual void OnEnable()
    {
        // A button hidden while hovered gets no exit event, so hover is cleared when it comes back.
        isPointerIn = false;
    }
}
