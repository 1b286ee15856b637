using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item icon with a count below it, as in required-item and yield lists. SetNull hides the
/// slot; every ReInit shows it again.
/// </summary>
public class UIItemSlotPanelScript : MonoBehaviour
{
    [SerializeField] private Image imageItem = null;
    [SerializeField] private TextMeshProUGUI textCount = null;

    public Item Item;

    public void ReInit(ItemUnitResource itemUnitResource)
    {
        ReInit(itemUnitResource.Item, itemUnitResource.Count);
    }

    public void ReInit(Item item, int count)
    {
        SetItem(item);
        if (textCount != null)
        {
            textCount.text = count.ToString();
        }
    }

    /// <summary>
    /// Shows how many of the required count are there, e.g. 3 of 10 as "3/10".
    /// </summary>
    public void ReInitWithCount(ItemUnitResource itemUnitResource, int requiredCount)
    {
        SetItem(itemUnitResource.Item);
        if (textCount != null)
        {
            textCount.text = itemUnitResource.Count + "/" + requiredCount;
        }
    }

    /// <summary>
    /// For expected yields that grow with progress: one decimal, e.g. 2.4.
    /// </summary>
    public void ReInitWithFloat(Item item, float count)
    {
        SetItem(item);
        if (textCount != null)
        {
            textCount.text = count.ToString("0.0");
        }
    }

    public void SetNull()
    {
        Item = null;
        gameObject.SetActive(false);
    }

    private void SetItem(Item item)
    {
        Item = item;
        gameObject.SetActive(true);
        if (imageItem != null)
        {
            imageItem.enabled = item != null;
            imageItem.sprite = item != null ? item.PSIItem.ItemSprite : null;
        }
    }
}
