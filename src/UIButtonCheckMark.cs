using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Check box: shows a mark while on and reports a press to its owner, which decides the new state
/// and sets it back with SetOn (the box does not toggle itself).
/// </summary>
public class UIButtonCheckMark : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Image imagePanel = null;
    [SerializeField] private Image imageCheckMark = null;

    public bool IsOn = false;
    public bool IsEnabled = true;

    private Action<UIButtonCheckMark> actionDown;
    private bool isPointerIn = false;

    public void SetActionDown(Action<UIButtonCheckMark> action)
    {
        actionDown = action;
    }

    public void SetOn(bool isOn)
    {
        IsOn = isOn;
        UpdateSelected();
    }

    public void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        UpdateSelected();
    }

    private void UpdateSelected()
    {
        if (imageCheckMark != null)
        {
            imageCheckMark.enabled = IsOn;
            imageCheckMark.color = IsEnabled ? MainManager.Constants.COLOR_CHECKMARK_NORMAL : MainManager.Constants.COLOR_CHECKMARK_DISABLED;
        }
        if (imagePanel != null)
        {
            imagePanel.color = IsEnabled && isPointerIn ? MainManager.Constants.COLOR_PANEL_DEFAULT_50 : MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        }
    }

    /// <summary>
    /// Only an enabled box with an action reacts; the owner gets the box itself, so one handler
    /// can serve several boxes.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (IsEnabled && actionDown != null)
        {
            actionDown(this);
        }
        UpdateSelected();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointerIn = true;
        UpdateSelected();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
        UpdateSelected();
    }
}
