/*
 * A yes/no confirmation box. ReInit stores the two callbacks, fills in the localized message with
 * the object text, positions and sizes the panel, and shows it through uiShiftHider. Each button
 * runs its callback if one is set and then hides the panel. The exit button behaves like No.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class UISurePanelScript : MonoBehaviour
{
    [SerializeField]
    private UIShiftHider uiShiftHider;
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private RectTransform rectTransformTextMsg;
    [SerializeField]
    private TextMeshProUGUI textMsg;
    [SerializeField]
    private UIMainSelectButtonPanelScript uiButtonSelectYes;
    [SerializeField]
    private UIMainSelectButtonPanelScript uiButtonSelectNo;

    public System.Action ActionYes;
    public System.Action ActionNo;

    [SerializeField]
    private float yAdd = 10;

    private bool isActive;

    /// <summary>
    /// positionAndHeight packs the anchored position into x and y and the panel height into z. For
    /// example, (100, -50, 240) anchors the panel at (100, -50) and makes it 240 high, with the
    /// width unchanged.
    /// </summary>
    public void ReInit(object linkedObject, Action actionYes, Action actionNo, Vector3 positionAndHeight, string msg, string objectMsg)
    {
        this.ActionYes = actionYes;
        this.ActionNo = actionNo;

        this.textMsg.text = LanguageManager.GetEntryAndReplaceValues(msg, objectMsg);

        this.rectTransform.anchoredPosition = positionAndHeight;
        this.rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, positionAndHeight.z);
        // The shift hider is given the same vector, so its shown position matches the anchored
        // position set above.
        this.uiShiftHider.SetPosIn(positionAndHeight);

        this.SetActive(true);
        // The layout is rebuilt after the panel is shown, so its size reflects the new height and
        // message.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        // Both buttons are drawn as selected, with the No button in the red style.
        this.uiButtonSelectNo.SetSelectedRed(true);
        this.uiButtonSelectYes.SetSelected(true);

        isActive = true;

        ReSize();
    }

    private void ReSize()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformTextMsg);
        float delta = rectTransformTextMsg.sizeDelta.y;
        delta += yAdd;
    }

    /// <summary>
    /// The callback runs before SetNull, so anything it opens on this same panel is hidden again
    /// straight after. The No and exit handlers keep the same order.
    /// </summary>
    public void ButtonActionYes()
    {
        if (this.ActionYes != null)
        {
            this.ActionYes.Invoke();
        }
        this.SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionNo()
    {
        if (this.ActionNo != null)
        {
            this.ActionNo.Invoke();
        }
        this.SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Exit runs ActionNo, so dismissing the box counts as declining.
    /// </summary>
    public void ButtonActionExit()
    {
        if (this.ActionNo != null)
        {
            this.ActionNo.Invoke();
        }
        this.SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetNull()
    {
        this.SetActive(false);
        this.isActive = false;
    }

    public void SetActive(bool isActive)
    {
        this.uiShiftHider.SetActive(isActive);
    }
}
