/*
 * Runs a group of select buttons like radio buttons. Selecting one deselects every linked button,
 * marks the chosen one and calls the action registered at the same index through Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISwitchButtonsSelect : MonoBehaviour
{
    [SerializeField]
    public List<UIMainSelectButtonPanelScript> linkedButtons = new List<UIMainSelectButtonPanelScript>();
    private List<Action> actionList = new List<Action>();

    /// <summary>
    /// Actions are appended, so they pair with linkedButtons by position. A second Init call adds
    /// after the existing actions instead of replacing them.
    /// </summary>
    public void Init(params Action[] actions)
    {
        foreach (Action a in actions)
        {
            actionList.Add(a);
        }
    }

    public void SetAllButtonsUnclicked()
    {
        foreach (UIMainSelectButtonPanelScript bu in linkedButtons)
        {
            bu.SetSelected(false);
        }
    }

    public void SetButtonClickedAtIndex(int index)
    {
        if (index < 0 || index >= linkedButtons.Count)
        {
            return;
        }

        OnButtonClicked(linkedButtons[index]);
    }

    /// <summary>
    /// Selects the button at index and leaves its action uncalled; out-of-range indices do nothing.
    /// </summary>
    public void SetButtonClickedAtIndexWithOutAction(int index)
    {
        if (index < 0 || index >= linkedButtons.Count)
        {
            return;
        }

        SetAllButtonsUnclicked();
        linkedButtons[index].SetSelected(true);
    }

    /// <summary>
    /// A button not in linkedButtons is ignored entirely. A listed button without a matching action
    /// is still selected, just with no callback.
    /// </summary>
    public void OnButtonClicked(UIMainSelectButtonPanelScript clickedButton)
    {
        int index = linkedButtons.IndexOf(clickedButton);
        if (index == -1)
        {
            return;
        }

        SetAllButtonsUnclicked();
        clickedButton.SetSelected(true);

        if (index >= actionList.Count)
        {
            return;
        }

        actionList[index]();
    }

    public void SetAllButtonsActiveTrue(params int[] indices)
    {
        foreach (UIMainSelectButtonPanelScript bu in linkedButtons)
        {
            bu.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Indices are not range-checked here, so an out-of-range value throws from the list indexer.
    /// </summary>
    public void SetButtonsActiveFalse(params int[] indices)
    {
        foreach (int i in indices)
        {
            linkedButtons[i].gameObject.SetActive(false);
        }
    }
}
