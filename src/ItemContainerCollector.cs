/*
 * Tracks a batch of item containers from which a set number of one item is to be taken, with the
 * first container being the one currently worked on. It can be built from a list, a single
 * container, a network snapshot or a save record. The snapshot and the save record carry the same
 * data: item ID, remove count, forbid flag and container identity IDs, which are resolved back
 * through NTIdentityManager. Callers lock all containers, then call SetNext as each one is
 * finished, which unlocks the head and drops it until the list is empty. Path and message helpers
 * read the same list in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
#pragma warning disable 1591

public class ItemContainerCollector
{
    public int RemoveCount;
    public bool IsIgnoreForbid;
    public ItemResource Item;
    public List<ItemContainer> ItemContainers = new List<ItemContainer>();
    /// <summary>
    /// Reused buffer returned by both path methods; each call clears and refills it, so a list
    /// returned earlier changes on the next call and callers that keep it must copy it.
    /// </summary>
    private List<TerrainBlock> terrainBlocksPathPoints = new List<TerrainBlock>(16);

    public ItemContainerCollector()
    {
    }

    public ItemContainerCollector(List<ItemContainer> itemContainers, int removeCount)
    {
        // Copies the caller's list so later removals here leave it alone; the item is read from
        // the first container, so an empty list throws ArgumentOutOfRangeException.
        ItemContainers = new List<ItemContainer>(itemContainers);
        RemoveCount = removeCount;
        Item = ItemContainers[0].ItemSlot.ItemUnit.Item;
    }

    public ItemContainerCollector(NTS_ItemContainerCollector nts)
    {
        Item = ItemDataBase.GetItemByID<ItemResource>(nts.ItemID);
        RemoveCount = nts.RemoveCount;
        IsIgnoreForbid = nts.IsIgnoreForbid;
        for (int i = 0; i < nts.NTIdentidyIDs.Length; i++)
        {
            ItemContainers.Add(NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyIDs[i]));
        }
    }

    public ItemContainerCollector(ItemContainer itemContainer, int removeCount = 1, bool isIgnoreForbid = false)
    {
        ItemContainers.Add(itemContainer);
        RemoveCount = removeCount;
        Item = itemContainer.ItemSlot.ItemUnit.Item;
        IsIgnoreForbid = isIgnoreForbid;
    }

    /// <summary>
    /// Walks from the last container back, subtracting each container's stack count from
    /// removeCount and dropping that container while the remainder still covers newCount. For
    /// example, removeCount 10, counts 4, 3, 3 and newCount 5: the last 3 leaves 7, which is at
    /// least 5, so it is removed; the next 3 leaves 4, below 5, so the loop stops with the 4 and 3
    /// kept.
    /// </summary>
    public void ReduceToCount(int removeCount, int newCount)
    {
        for (int i = ItemContainers.Count - 1; i >= 0; i--)
        {
            removeCount -= ItemContainers[i].ItemSlot.ItemUnit.Count;
            if (removeCount >= newCount)
            {
                ItemContainers.RemoveAt(i);
            }
            else
            {
                break;
            }
        }
        RemoveCount = newCount;
    }
    public NTS_ItemContainerCollector CreateNTS()
    {
        NTS_ItemContainerCollector nts = new NTS_ItemContainerCollector { ItemID = Item.PSIItem.ID, RemoveCount = RemoveCount, IsIgnoreForbid = IsIgnoreForbid };
        nts.NTIdentidyIDs = new int[ItemContainers.Count];
        for (int i = 0; i < nts.NTIdentidyIDs.Length; i++)
        {
            nts.NTIdentidyIDs[i] = ItemContainers[i].NTIdentity.ID;
        }
        return nts;
    }
    public SaveItemContainerCollector Save()
    {
        SaveItemContainerCollector save = new SaveItemContainerCollector();
        save.RemoveCount = RemoveCount;
        save.SaveItemID = Item.PSIItem.ID;
        save.IsIgnoreForbid = IsIgnoreForbid;
        save.SaveItemContainersIDs = new int[ItemContainers.Count];
        for (int i = 0; i < save.SaveItemContainersIDs.Length; i++)
        {
            save.SaveItemContainersIDs[i] = ItemContainers[i].NTIdentity.ID;
        }
        return save;
    }
    /// <summary>
    /// Appends to ItemContainers without clearing it, so loading into a collector that already
    /// holds containers keeps the old ones in front of the loaded ones.
    /// </summary>
    public void Load(SaveItemContainerCollector save)
    {
        RemoveCount = save.RemoveCount;
        Item = ItemDataBase.GetItemByID<ItemResource>(save.SaveItemID);
        IsIgnoreForbid = save.IsIgnoreForbid;
        for (int i = 0; i < save.SaveItemContainersIDs.Length; i++)
        {
            ItemContainers.Add(NTIdentityManager.GetObjectAs<ItemContainer>(save.SaveItemContainersIDs[i]));
        }
    }
    /// <summary>
    /// Releases the lock on the head container using the lock kind chosen by multiLock, then
    /// removes the head even if it is null. Returns true while containers remain. On an already
    /// empty list it returns false and changes nothing.
    /// </summary>
    public bool SetNext(object referencedobject, int ownerID, bool multiLock = false)
    {
        if (ItemContainers.Count == 0)
        {
            return false;
        }
        ItemContainer itemContainer = GetCurrentItemContainer();
        if (itemContainer != null)
        {
            if (!multiLock)
            {
                itemContainer.SetLockedNT(referencedobject, isLocked: false, ownerID);
            }
            else
            {
                itemContainer.SetMultiLockedNT(referencedobject, isLocked: false, ownerID);
            }
        }
        ItemContainers.RemoveAt(0);
        return ItemContainers.Count != 0;
    }

    public ItemContainer GetCurrentItemContainer()
    {
        if (ItemContainers.Count == 0)
        {
            return null;
        }
        return ItemContainers[0];
    }

    /// <summary>
    /// Applies the lock state to every container in the list, with the helper skipping null
    /// entries.
    /// </summary>
    public void SetLockedNT(object referencedobject, bool isLocked, int ownerID)
    {
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            SetProgressLockLocked(itemContainer, referencedobject, isLocked, ownerID);
        }
    }

    private void SetProgressLockLocked(ItemContainer itemContainer, object referencedobject, bool isLocked, int ownerID)
    {
        if (itemContainer == null)
        {
            return;
        }
        itemContainer.SetLockedNT(referencedobject, isLocked, ownerID);
    }
    public void SetMultiLockedNT(object referencedobject, bool isLocked, int ownerID)
    {
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            SetProgressMultiLockLocked(itemContainer, referencedobject, isLocked, ownerID);
        }
    }

    private void SetProgressMultiLockLocked(ItemContainer itemContainer, object referencedobject, bool isLocked, int ownerID)
    {
        if (itemContainer == null)
        {
            return;
        }
        itemContainer.SetMultiLockedNT(referencedobject, isLocked, ownerID);
    }
    /// <summary>
    /// Label for the head container with the remove count appended in parentheses unless the unit
    /// is a special item, so a name with RemoveCount 5 gives "name (5)"; empty once no containers
    /// remain.
    /// </summary>
    public string GetMsgStr()
    {
        if (ItemContainers.Count == 0)
        {
            return string.Empty;
        }
        string text = ItemUnitResource.GetNameOfItemUnit(ItemContainers[0].ItemSlot.ItemUnit);
        if (!ItemContainers[0].ItemSlot.ItemUnit.IsSpecialItem())
        {
            text += " (" + RemoveCount + ")";
        }
        return text;
    }

    /// <summary>
    /// Falls back to the item's title once all containers are consumed, so a label is still
    /// available after SetNext has emptied the list.
    /// </summary>
    public string GetMsgStrWithOutCount()
    {
        if (Item == null)
        {
            return string.Empty;
        }
        if (ItemContainers.Count == 0)
        {
            return Item.PSIItem.Title;
        }
        string text = ItemUnitResource.GetNameOfItemUnit(ItemContainers[0].ItemSlot.ItemUnit);
        return text;
    }

    /// <summary>
    /// Returns true as soon as any container is null or destroyed, and false when all are present,
    /// including for an empty list.
    /// </summary>
    public bool CheckServerAlreadyValid()
    {
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            if (itemContainer == null || itemContainer.ItemContainerStatusController.IsDestroyed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when at least one non-null container with a non-empty unit has the PRIORITY transport
    /// type.
    /// </summary>
    public bool IsPriorityItem()
    {
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            if (itemContainer != null && !itemContainer.ItemSlot.ItemUnit.IsNullOrZero())
            {
                ItemFunctions.ITEM_TRANSPORT_TYPE transportType = (ItemFunctions.ITEM_TRANSPORT_TYPE)itemContainer.ItemSlot.ItemUnit.Status.TransportType;
                if (transportType == ItemFunctions.ITEM_TRANSPORT_TYPE.PRIORITY)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public List<TerrainBlock> GetPathPoints()
    {
        terrainBlocksPathPoints.Clear();
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            terrainBlocksPathPoints.Add(itemContainer.TerrainBlock);
        }
        return terrainBlocksPathPoints;
    }

    /// <summary>
    /// Same as GetPathPoints with the target block appended last, giving the container blocks in
    /// pickup order followed by the destination.
    /// </summary>
    public List<TerrainBlock> GetPathPointsWithTarget(TerrainBlock terrainBlockTarget)
    {
        terrainBlocksPathPoints.Clear();
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            terrainBlocksPathPoints.Add(itemContainer.TerrainBlock);
        }
        terrainBlocksPathPoints.Add(terrainBlockTarget);
        return terrainBlocksPathPoints;
    }
}
