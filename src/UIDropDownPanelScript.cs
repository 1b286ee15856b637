using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fixed drop-down whose options are set up in the scene (e.g. the languages). Picking an option
/// closes the list and reports its index; SetValueWithoutAction shows a value without reporting it.
/// </summary>
public class UIDropDownPanelScript : MonoBehaviour
{
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonCurrent = null;
    [SerializeField] private GameObject goOptions = null;
    [SerializeField] private List<UIMainSelectButtonPanelScript> uiButtonOptions = new List<UIMainSelectButtonPanelScript>();
    /// <summary>
    /// Language keys of the options, in option order.
    /// </summary>
    [SerializeField] private List<string> optionKeys = new List<string>();

    private Action<int> action;

    public int Value = 0;
    public bool IsOpen = false;

    public void Init(Action<int> action)
    {
        this.action = action;
        for (int i = 0; i < uiButtonOptions.Count && i < optionKeys.Count; i++)
        {
            uiButtonOptions[i].SetKey(optionKeys[i]);
        }
        SetOpen(false);
    }

    public void SetValueWithoutAction(int value)
    {
        Value = value;
        if (uiButtonCurrent != null && value >= 0 && value < optionKeys.Count)
        {
            uiButtonCurrent.SetKey(optionKeys[value]);
        }
        for (int i = 0; i < uiButtonOptions.Count; i++)
        {
            uiButtonOptions[i].SetSelected(i == value);
        }
    }

    public void ButtonActionOpen()
    {
        SetOpen(!IsOpen);
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Hooked to the option buttons in the scene with their index.
    /// </summary>
    public void ButtonActionSelect(int index)
    {
        SetValueWithoutAction(index);
        SetOpen(false);
        if (action != null)
        {
            action(index);
        }
    }

    private void SetOpen(bool isOpen)
    {
        IsOpen = isOpen;
        if (goOptions != null)
        {
            goOptions.SetActive(isOpen);
        }
    }
}
