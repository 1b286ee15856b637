using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Yes/No confirmation of the main menu (overwrite or delete a save). ReInit gets the text and the
/// callbacks in button order, {yes, no}; either may be null or missing. Each button closes the
/// dialog after its callback.
/// </summary>
public class UIMainSurePanelScript : MonoBehaviour
{
    [SerializeField] private UIShiftHider uiShiftHider = null;
    [SerializeField] private TextMeshProUGUI textMsg = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonSelectYes = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonSelectNo = null;

    public Action ActionYes;
    public Action ActionNo;
    public bool IsActive;

    public void ReInit(string msg, Action[] actions)
    {
        ActionYes = actions != null && actions.Length > 0 ? actions[0] : null;
        ActionNo = actions != null && actions.Length > 1 ? actions[1] : null;

        if (textMsg != null)
        {
            textMsg.text = msg;
        }
        if (uiButtonSelectYes != null)
        {
            uiButtonSelectYes.SetSelected(true);
        }
        if (uiButtonSelectNo != null)
        {
            uiButtonSelectNo.SetSelectedRed(true);
        }

        IsActive = true;
        uiShiftHider.SetActive(true);
    }

    public void ButtonActionYes()
    {
        Action action = ActionYes;
        SetNull();
        if (action != null)
        {
            action.Invoke();
        }
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Closing the dialog counts as answering No.
    /// </summary>
    public void ButtonActionNo()
    {
        Action action = ActionNo;
        SetNull();
        if (action != null)
        {
            action.Invoke();
        }
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetNull()
    {
        IsActive = false;
        ActionYes = null;
        ActionNo = null;
        uiShiftHider.SetActive(false);
    }
}
