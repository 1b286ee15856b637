using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items a blueprint (or a repair, or a refuel) needs, one slot per item kind, with what has
/// been delivered. IsFull is true once every slot has its required count.
/// </summary>
public class BCIB
{
    public List<BCIBSlot> BCIBSlots = new List<BCIBSlot>();

    public bool IsFull;

    /// <summary>
    /// Fresh slots for the required items, nothing delivered yet. Items not in the database are
    /// left out.
    /// </summary>
    public void ReInit(List<PSIItemUnit> requiredItemUnits)
    {
        BCIBSlots.Clear();
        foreach (PSIItemUnit psiItemUnit in requiredItemUnits)
        {
            ItemResource item = ItemDataBase.GetItemByID(psiItemUnit.IDItem) as ItemResource;
            if (item == null)
            {
                continue;
            }
            BCIBSlots.Add(new BCIBSlot
            {
                ItemUnitResource = ItemUnitResource.NewItemUnitResource(item, 0),
                RequiredCount = psiItemUnit.Count
            });
        }
        RecalculateItemProgress();
    }

    /// <summary>
    /// New required items, keeping what was already delivered of the same item (up to the new
    /// required count).
    /// </summary>
    public void ReInitExisting(List<PSIItemUnit> requiredItemUnits)
    {
        List<BCIBSlot> oldSlots = new List<BCIBSlot>(BCIBSlots);
        ReInit(requiredItemUnits);
        foreach (BCIBSlot slot in BCIBSlots)
        {
            foreach (BCIBSlot oldSlot in oldSlots)
            {
                if (oldSlot.ItemUnitResource.Item == slot.ItemUnitResource.Item)
                {
                    slot.ItemUnitResource.Count = Mathf.Min(oldSlot.ItemUnitResource.Count, slot.RequiredCount);
                    break;
                }
            }
        }
        RecalculateItemProgress();
    }

    /// <summary>
    /// Nothing is needed any more.
    /// </summary>
    public void ReInitNull()
    {
        BCIBSlots.Clear();
        IsFull = true;
    }

    /// <summary>
    /// What the slot still needs, as an item unit of the slot's item.
    /// </summary>
    public ItemUnitResource GetRequiredItemUnit(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= BCIBSlots.Count)
        {
            return ItemUnitResource.Null();
        }
        BCIBSlot slot = BCIBSlots[slotIndex];
        return ItemUnitResource.NewItemUnitResource(slot.ItemUnitResource.Item, slot.GetMissingCount());
    }

    /// <summary>
    /// Adds a delivery to the slot; more than required is not kept.
    /// </summary>
    public void AddCountToBuildComponentItemUseInfo(ItemUnitResource itemUnit, int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= BCIBSlots.Count)
        {
            return;
        }
        BCIBSlot slot = BCIBSlots[slotIndex];
        slot.ItemUnitResource.Count = Mathf.Min(slot.ItemUnitResource.Count + itemUnit.Count, slot.RequiredCount);
    }

    public void RecalculateItemProgress()
    {
        bool isFull = true;
        foreach (BCIBSlot slot in BCIBSlots)
        {
            if (!slot.IsFull())
            {
                isFull = false;
                break;
            }
        }
        IsFull = isFull;
    }

    /// <summary>
    /// A failed build loses the share lostItemsFactor (0..1) of every delivered count, rounded
    /// down; with 10 delivered and 0.25 lost, 8 stay.
    /// </summary>
    public void ResetFromFail(float lostItemsFactor)
    {
        float keep = 1f - Mathf.Clamp01(lostItemsFactor);
        foreach (BCIBSlot slot in BCIBSlots)
        {
            slot.ItemUnitResource.Count = Mathf.FloorToInt(slot.ItemUnitResource.Count * keep + 0.0001f);
            slot.ProgressLock.SetLockedNT(null, false, -1);
        }
        RecalculateItemProgress();
    }

    /// <summary>
    /// Locks or frees the slot for the colonist bringing its items.
    /// </summary>
    public void SetLockedAtSlot(int slotIndex, object referencedObject, bool isLocked, int ownerID)
    {
        if (slotIndex < 0 || slotIndex >= BCIBSlots.Count)
        {
            return;
        }
        BCIBSlots[slotIndex].ProgressLock.SetLockedNT(referencedObject, isLocked, ownerID);
    }

    public SaveBCIB Save()
    {
        SaveBCIB save = new SaveBCIB
        {
            IsFull = this.IsFull,
            ItemIDs = new int[BCIBSlots.Count],
            Counts = new int[BCIBSlots.Count],
            RequiredCounts = new int[BCIBSlots.Count]
        };
        for (int i = 0; i < BCIBSlots.Count; i++)
        {
            save.ItemIDs[i] = BCIBSlots[i].ItemUnitResource.Item == null ? -1 : BCIBSlots[i].ItemUnitResource.Item.PSIItem.ID;
            save.Counts[i] = BCIBSlots[i].ItemUnitResource.Count;
            save.RequiredCounts[i] = BCIBSlots[i].RequiredCount;
        }
        return save;
    }

    /// <summary>
    /// Restores the slots as saved; slots of items no longer in the database are left out.
    /// </summary>
    public void Load(SaveBCIB save)
    {
        BCIBSlots.Clear();
        if (save == null || save.ItemIDs == null)
        {
            RecalculateItemProgress();
            return;
        }
        for (int i = 0; i < save.ItemIDs.Length; i++)
        {
            ItemResource item = ItemDataBase.GetItemByID(save.ItemIDs[i]) as ItemResource;
            if (item == null)
            {
                continue;
            }
            BCIBSlots.Add(new BCIBSlot
            {
                ItemUnitResource = ItemUnitResource.NewItemUnitResource(item, save.Counts[i]),
                RequiredCount = save.RequiredCounts[i]
            });
        }
        RecalculateItemProgress();
        IsFull = IsFull || save.IsFull;
    }
}
