using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The count over an item lying in the world (made for its ItemSlot): how many items the slot
/// holds, coloured by the owner, with a mark when the items are forbidden or first in line for
/// transport. It sits in world space at LinkedPosition.
/// </summary>
public class UIIconItemCountPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goContent = null;
    [SerializeField] private TextMeshProUGUI textCount = null;
    [SerializeField] private Image imageBack = null;
    [SerializeField] private GameObject goTransportForbid = null;
    [SerializeField] private GameObject goTransportPriority = null;

    public ItemSlot LinkedItemSlot;
    public ItemContainer LinkedItemContainer;
    public Vector3 LinkedPosition;
    public int OwnerID;
    public Item Item;
    public int Count;

    private bool isVisible = true;

    public bool IsVisible
    {
        get { return isVisible; }
        set
        {
            isVisible = value;
            if (goContent != null)
            {
                goContent.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Takes the owner's colour and the slot's transport mark (OwnerID is set before).
    /// </summary>
    public void ReInit()
    {
        if (imageBack != null)
        {
            imageBack.color = AIPlayerManager.GetGeneralMaterials(OwnerID).MCs.ColorMenuNamePanels;
        }
        ReInitTransportType();
        transform.position = LinkedPosition;
    }

    public void SetCount(Item item, int count)
    {
        Item = item;
        Count = count;
        if (textCount != null)
        {
            textCount.text = count.ToString();
        }
    }

    public void ReInitTransportType()
    {
        byte transportType = LinkedItemSlot != null ? LinkedItemSlot.ItemUnit.Status.TransportType : (byte)ItemStatusTransportType.Default;
        if (goTransportForbid != null)
        {
            goTransportForbid.SetActive(transportType == (byte)ItemStatusTransportType.Forbid);
        }
        if (goTransportPriority != null)
        {
            goTransportPriority.SetActive(transportType == (byte)ItemStatusTransportType.Priority);
        }
    }

    private void LateUpdate()
    {
        transform.position = LinkedPosition;
    }
}
