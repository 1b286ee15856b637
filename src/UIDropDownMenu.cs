/*
 * Code supplies the option texts through ReInit, which must run before the list is used. Option
 * rows are pooled: extra rows are added when needed and hidden when not, and no row is ever
 * destroyed. A row's position in uiOptions is also its option index, so a click reports the index
 * without storing it on the row.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A drop-down whose options are given by code (e.g. the players to map a saved player to). The
/// option rows are pooled UIButtons made from a prefab; a picked row closes the list and reports
/// its index.
/// </summary>
public class UIDropDownMenu : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textCurrent = null;
    [SerializeField] private GameObject goOptions = null;
    [SerializeField] private GameObject prefabOption = null;
    [SerializeField] private Transform parentOptions = null;

    private readonly List<UIButton> uiOptions = new List<UIButton>();
    private List<string> options = new List<string>();
    private Action<int> action;

    public int Value = 0;
    public bool IsOpen = false;

    public static List<string> CreateList(string[] texts)
    {
        return texts == null ? new List<string>() : new List<string>(texts);
    }

    public void ReInit(int current, Action<int> action, List<string> options)
    {
        this.action = action;
        this.options = options ?? new List<string>();

        // For example, with 5 pooled rows and 3 options, rows 0–2 are reused and relabelled, and
        // the loop below hides rows 3–4.
        for (int i = 0; i < this.options.Count; i++)
        {
            if (i >= uiOptions.Count)
            {
                UIButton b = UITools.CreateAndLinkPanelPrefab(prefabOption, parentOptions, uiOptions);
                // The click handler is attached only when a row is created; reused rows keep it.
                b.ActionOnPointerClick = ButtonActionOption;
            }
            uiOptions[i].gameObject.SetActive(true);
            // Only the first text in the row (inactive children included) gets the label.
            TextMeshProUGUI[] texts = uiOptions[i].GetComponentsInChildren<TextMeshProUGUI>(true);
            if (texts.Length > 0)
            {
                texts[0].text = this.options[i];
            }
        }
        for (int i = this.options.Count; i < uiOptions.Count; i++)
        {
            uiOptions[i].gameObject.SetActive(false);
        }

        // current is not range-checked: an out-of-range value is still stored in Value, but it
        // shows an empty text.
        SetValue(current);
        SetOpen(false);
    }

    public void ButtonActionOpen()
    {
        SetOpen(!IsOpen);
        AudioKeys.Play("aui_ui_click00");
    }

    private void ButtonActionOption(UIButton uiButton)
    {
        int index = uiOptions.IndexOf(uiButton);
        // Ignores a row whose index lies beyond the current options.
        if (index < 0 || index >= options.Count)
        {
            return;
        }
        // Value is updated and the list closed before the callback, so the callback already sees
        // the new state.
        SetValue(index);
        SetOpen(false);
        if (action != null)
        {
            action(index);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    private void SetValue(int value)
    {
        Value = value;
        if (textCurrent != null)
        {
            textCurrent.text = value >= 0 && value < options.Count ? options[value] : string.Empty;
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
