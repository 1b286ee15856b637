using UnityEngine;

/// <summary>
/// One slot per stockpile zone block: the item pile lying there (if any), whether that pile is
/// allowed in the zone, and the lock a creature takes while bringing items to the slot.
/// </summary>
public class TerrainZoneItemSlot : TerrainZoneSlot
{
    public TerrainZoneItems TerrainZoneItem = null;
    public TerrainBlock TerrainBlock = null;
    public ItemContainer ItemContainer = null;
    public TProgressLock ProgressLockInNpcProgress = new TProgressLock();

    /// <summary>
    /// False while the pile on the slot holds an item the zone does not allow; an empty slot is
    /// valid.
    /// </summary>
    public bool IsItemValidOnTerrainZoneItemSlot = true;

    /// <summary>
    /// Links the pile now lying on the slot (null when it is gone) and rechecks it against the
    /// zone's rules.
    /// </summary>
    public void RelinkNewItemContainer(ItemContainer itemContainer, long timeStamp)
    {
        ItemContainer = itemContainer;
        RecaluclateValidity();
    }

    public void RecaluclateValidity()
    {
        if (ItemContainer == null || TerrainZoneItem == null)
        {
            IsItemValidOnTerrainZoneItemSlot = true;
        }
        else
        {
            IsItemValidOnTerrainZoneItemSlot = TerrainZoneItem.CheckItemUnitValidOnZone(ItemContainer.ItemSlot.ItemUnit);
        }
        if (TerrainZoneItem != null)
        {
            TerrainZoneItems.RecountOwner(TerrainZoneItem.NTIdentity.OwnerID);
        }
    }

    public void DestroyTerrainZoneItemSlot()
    {
        IsDestroyed = true;
    }

    public void SetLockedNT(object referencedObject, bool isLocked, int ownerID)
    {
        ProgressLockInNpcProgress.SetLockedNT(referencedObject, isLocked, ownerID);
    }

    public bool IsLockedItemContainerRequest()
    {
        return ProgressLockInNpcProgress.IsLocked();
    }

    public object GetLockObjectItemContainerRequest()
    {
        return ProgressLockInNpcProgress.GetReferencedObject();
    }
}
