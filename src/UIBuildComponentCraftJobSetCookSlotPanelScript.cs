using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One selectable ingredient or product of a cooking or butchering job: item icon, count and a
/// mark. A click hands the item's ID and its info type to Action; the owner changes the job and
/// redraws the slots.
/// </summary>
public class UIBuildComponentCraftJobSetCookSlotPanelScript : MonoBehaviour
{
    [SerializeField] private Image imageItem = null;
    [SerializeField] private Image imageMark = null;
    [SerializeField] private TextMeshProUGUI textCount = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButton = null;

    public Action<int, byte> Action;

    public Item Item;
    public byte Type;
    public bool IsMarked;

    public void ReInit(Item item, int count, bool isMarked, byte type)
    {
        Item = item;
        Type = type;
        IsMarked = isMarked;

        UITools.CreateItemImage(item, ref imageItem);
        if (textCount != null)
        {
            textCount.text = count.ToString();
        }
        if (imageMark != null)
        {
            imageMark.enabled = isMarked;
        }
        if (uiButton != null)
        {
            uiButton.SetSelected(isMarked);
        }
    }

    public void ButtonActionSelect()
    {
        if (Item == null || Action == null)
        {
            return;
        }
        Action(Item.PSIItem.ID, Type);
        AudioKeys.Play("aui_ui_click00");
    }
}
