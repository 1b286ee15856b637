using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Items page of the new game menu: the items the colonists start with (NpcMainManager.StartItemUnits)
/// and their value against the allowed maximum.
/// </summary>
public class UINewGameItemsPanelScript : MonoBehaviour
{
    /// <summary>
    /// One slot per start item; the three lists belong together by index, slots beyond the items
    /// are hidden.
    /// </summary>
    [SerializeField] private List<GameObject> goSlots = new List<GameObject>();
    [SerializeField] private List<Image> imagesItems = new List<Image>();
    [SerializeField] private List<TextMeshProUGUI> textsItems = new List<TextMeshProUGUI>();
    [SerializeField] private TextMeshProUGUI textValue = null;

    public void ReInit()
    {
        List<ItemUnitResource> items = NpcMainManager.StartItemUnits;
        for (int i = 0; i < goSlots.Count; i++)
        {
            bool isShown = i < items.Count && items[i].Item != null;
            if (goSlots[i] != null)
            {
                goSlots[i].SetActive(isShown);
            }
            if (!isShown)
            {
                continue;
            }
            if (i < imagesItems.Count && imagesItems[i] != null)
            {
                imagesItems[i].sprite = items[i].Item.PSIItem.ItemSprite;
            }
            if (i < textsItems.Count && textsItems[i] != null)
            {
                textsItems[i].text = items[i].Count + " " + items[i].Item.PSIItem.Title;
            }
        }
        if (textValue != null)
        {
            textValue.text = NpcMainManager.START_ITEMS_CURRENT_VALUE.ToString("0") + " / " + NpcMainManager.START_ITEMS_MAX_VALUE.ToString("0");
        }
    }

    /// <summary>
    /// Opens the saved presets of this page, to load one or to save the current one.
    /// </summary>
    public void ButtonActionPattern(bool isLoad)
    {
        MainManager.UIManager.UIMainSavePatternPanelScript.ReInit(isLoad ? UIMainSavePatternPanelScript.MODE.LOAD : UIMainSavePatternPanelScript.MODE.SAVE, UIMainSavePatternPanelScript.TYPE.STARTITEMS);
    }
}
