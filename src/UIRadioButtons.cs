using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of buttons of which one is marked. A click reports the button's index to the owner, which
/// stores the choice and marks the stored value back with SetMarkedAtIndex.
/// </summary>
public class UIRadioButtons : MonoBehaviour
{
    [SerializeField] private List<UIMainSelectButtonPanelScript> uiButtons = new List<UIMainSelectButtonPanelScript>();

    private Action<int> action;

    public int MarkedIndex = -1;
    public bool IsEnabled = true;

    public void Init(Action<int> action)
    {
        this.action = action;
    }

    /// <summary>
    /// An index outside the row marks no button.
    /// </summary>
    public void SetMarkedAtIndex(int index)
    {
        MarkedIndex = index;
        for (int i = 0; i < uiButtons.Count; i++)
        {
            uiButtons[i].SetSelected(i == index);
        }
    }

    public void SetEnabled(bool isEnabled)
    {
        IsEnabled = isEnabled;
        for (int i = 0; i < uiButtons.Count; i++)
        {
            uiButtons[i].SetEnabled(isEnabled);
        }
    }

    /// <summary>
    /// Hooked to the buttons in the scene with their index.
    /// </summary>
    public void ButtonActionSelect(int index)
    {
        if (!IsEnabled || index < 0 || index >= uiButtons.Count)
        {
            return;
        }
        SetMarkedAtIndex(index);
        if (action != null)
        {
            action(index);
        }
    }
}
