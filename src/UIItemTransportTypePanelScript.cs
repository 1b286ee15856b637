/*
 * A pair of toggle buttons, forbidden and priority, for an item's transport type. Clicks are
 * forwarded to the callbacks given to Init. ReInit highlights the button that matches the item's
 * stored TransportType and hides the priority button for containers linked to a terrain zone item
 * slot. It then rebuilds the layout so the line image is as wide as the options row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIItemTransportTypePanelScript : MonoBehaviour
{
    [SerializeField]
    public UIMainSelectButtonPanelScript UIButtonForbid;
    [SerializeField]
    public UIMainSelectButtonPanelScript UIButtonPriority;

    [SerializeField]
    private Image imageLineOptions;
    [SerializeField]
    private RectTransform rectransformOptions;

    /// <summary>
    /// Callbacks set by Init. While they are null, the buttons only play the click sound.
    /// </summary>
    public Action ActionForbid;
    public Action ActionPriority;

    public void Init(System.Action actionForbid, System.Action actionPriority)
    {
        this.ActionForbid = actionForbid;
        this.ActionPriority = actionPriority;
    }

    public void ReInit(ItemUnitResource itemUnit, ItemContainer itemContainer)
    {
        // TransportType is stored as an int and cast to the enum. DEFAULT highlights neither
        // button, and a value outside the three listed cases leaves both highlights as they were.
        int transportType = itemUnit.Status.TransportType;

        switch ((ItemFunctions.ITEM_TRANSPORT_TYPE)transportType)
        {
            case ItemFunctions.ITEM_TRANSPORT_TYPE.DEFAULT:
                this.UIButtonForbid.SwitchObjectImage(false);
                this.UIButtonPriority.SwitchObjectImage(false);
                break;
            case ItemFunctions.ITEM_TRANSPORT_TYPE.FORBIDDEN:
                this.UIButtonForbid.SwitchObjectImage(true);
                this.UIButtonPriority.SwitchObjectImage(false);
                break;
            case ItemFunctions.ITEM_TRANSPORT_TYPE.PRIORITY:
                this.UIButtonForbid.SwitchObjectImage(false);
                this.UIButtonPriority.SwitchObjectImage(true);
                break;
            default:
                break;
        }

        // A null container counts as not linked, so the priority button is shown.
        if (itemContainer != null && itemContainer.IsLinkedToTerrainZoneItemSlot())
        {
            this.UIButtonPriority.gameObject.SetActive(false);
        }
        else
        {
            this.UIButtonPriority.gameObject.SetActive(true);
        }

        // The rebuild is forced here so rectransformOptions.sizeDelta already reflects whether the
        // priority button is shown before its width is copied. Only the line's width changes, and
        // its height is kept.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectransformOptions);

        this.imageLineOptions.rectTransform.sizeDelta = new Vector2(rectransformOptions.sizeDelta.x, this.imageLineOptions.rectTransform.sizeDelta.y);
    }

    public void ButtonActionForbid()
    {
        if (this.ActionForbid != null)
        {
            this.ActionForbid.Invoke();
        }
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionPriority()
    {
        if (this.ActionPriority != null)
        {
            this.ActionPriority.Invoke();
        }
        AudioKeys.Play("aui_ui_click00");
    }
}
