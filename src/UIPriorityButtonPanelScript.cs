using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Priority field with an up and a down button. The owner hooks its actions in Init, changes the
/// priority itself and shows the value read back with ReInit; the buttons only grey out at the
/// limits of the scale.
/// </summary>
public class UIPriorityButtonPanelScript : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textPriority = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonUp = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonDown = null;

    private Action actionUp;
    private Action actionDown;

    public int Priority;
    public int MaxPriority;
    public bool IsEnabled = true;

    public void Init(Action actionUp, Action actionDown)
    {
        this.actionUp = actionUp;
        this.actionDown = actionDown;
    }

    /// <summary>
    /// The scale runs from 0 to maxPriority, e.g. priority 9 of 9 disables the up button.
    /// </summary>
    public void ReInit(int priority, int maxPriority)
    {
        Priority = priority;
        MaxPriority = maxPriority;
        if (textPriority != null)
        {
            textPriority.text = priority.ToString();
        }
        UpdateButtons();
    }

    public void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        if (uiButtonUp != null)
        {
            uiButtonUp.SetEnabled(IsEnabled && Priority < MaxPriority);
        }
        if (uiButtonDown != null)
        {
            uiButtonDown.SetEnabled(IsEnabled && Priority > 0);
        }
    }

    // -------------------------------------
    // UIButtons
    // -------------------------------------
    public void ButtonActionUp()
    {
        if (IsEnabled && actionUp != null)
        {
            actionUp();
        }
    }

    public void ButtonActionDown()
    {
        if (IsEnabled && actionDown != null)
        {
            actionDown();
        }
    }
}
