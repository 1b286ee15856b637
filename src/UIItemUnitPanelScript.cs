using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item icon with its name and count, e.g. one ingredient of a recipe in the item info.
/// </summary>
public class UIItemUnitPanelScript : MonoBehaviour
{
    [SerializeField] private Image imageItem = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private TextMeshProUGUI textCount = null;

    public ItemUnit ItemUnit;

    /// <summary>
    /// A unit without item shows an empty slot.
    /// </summary>
    public void ReInit(ItemUnit itemUnit)
    {
        ItemUnit = itemUnit;
        bool hasItem = itemUnit.Item != null;
        UITools.CreateItemImage(itemUnit.Item, ref imageItem);
        if (textTitle != null)
        {
            textTitle.text = hasItem ? itemUnit.Item.PSIItem.Title : string.Empty;
        }
        if (textCount != null)
        {
            textCount.text = hasItem ? itemUnit.Count.ToString() : string.Empty;
        }
    }
}
