using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates, changes, moves and destroys the item piles (ItemContainer) on the ground, and puts item
/// models into creatures' holders (weapon, special, tool, transport).
///
/// The server decides and applies: "Server" calls act at once and send the spawn to the clients
/// (NetworkItemManager); the "WithoutSend" calls act as well
/// and return the NTS that another message carries to the clients, where the "Client" calls repeat
/// the same change (a spawned pile gets the id the server gave it). Spawning never merges into an
/// existing pile, so a spawn message alone describes it: each unit goes into new piles of at most
/// MaxPerSlot on free blocks around the given block, nearest first.
/// </summary>
public class ItemCreator : MonoBehaviour
{
    public enum DESTROY_TYPE : byte { NULL, DETROYED, DECAYED, REMOVED, BUTCHERED }

    /// <summary>
    /// How far (in blocks) around the wanted block a free block for a new pile is searched.
    /// </summary>
    public const int MAX_SPAWN_RADIUS = 12;

    [SerializeField]
    private GameObject PrefabItemContainer;

    private static ItemCreator instance;

    private static List<NTS_ItemContainer> ntsItemContainers = new List<NTS_ItemContainer>();

    public void Init()
    {
        instance = this;
    }

    #region Validity

    /// <summary>
    /// A block takes a new pile when it is walkable ground, holds no pile, nothing stands or is
    /// blocked on the block above it, and it is not a slot of another owner's item zone.
    /// </summary>
    public static bool IsTerrainBlockValidForItem(TerrainBlock terrainBlock, int ownerID)
    {
        if (terrainBlock == null || !terrainBlock.IsWalkable)
        {
            return false;
        }
        if (MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(terrainBlock) != null)
        {
            return false;
        }
        TerrainBlock terrainBlockTop = TF.TerrainBlockTopBlock(terrainBlock);
        if (terrainBlockTop == null
            || MainManager.TerrainBlockInfoDataBase.IsBlockedTerrainBlock(terrainBlockTop)
            || MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(terrainBlockTop))
        {
            return false;
        }
        TerrainZoneItemSlot terrainZoneItemSlot = MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(terrainBlock);
        if (terrainZoneItemSlot != null && terrainZoneItemSlot.TerrainZoneItem.NTIdentity.OwnerID != ownerID)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The nearest valid block around terrainBlock (itself first), or null.
    /// </summary>
    private static TerrainBlock GetNearestValidTerrainBlockForItem(TerrainBlock terrainBlock, int ownerID)
    {
        if (terrainBlock == null)
        {
            return null;
        }
        for (int radius = 0; radius <= MAX_SPAWN_RADIUS; radius++)
        {
            TerrainBlock best = null;
            float bestDist = float.MaxValue;
            Vector3 center = TF.GetTerrainBlockGlobalPosition(terrainBlock);
            foreach (TerrainBlock tb in TF.GetWalkableTerrainBlockInRadius(terrainBlock, radius))
            {
                if (!IsTerrainBlockValidForItem(tb, ownerID))
                {
                    continue;
                }
                Vector3 offset = TF.GetTerrainBlockGlobalPosition(tb) - center;
                offset.y = 0f;
                float dist = offset.sqrMagnitude;
                if (dist < bestDist)
                {
                    bestDist = dist;
                    best = tb;
                }
            }
            if (best != null)
            {
                return best;
            }
        }
        return null;
    }

    #endregion

    #region Spawn

    /// <summary>
    /// Spawns the units in new piles around terrainBlock (see the class note) and returns the
    /// message that lets the clients repeat it.
    /// </summary>
    public static NTS_ItemContainersSpawn TrySpawnItemContainerWithoutSend(List<ItemUnitResource> itemUnits, TerrainBlock terrainBlock, int ownerID)
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        ntsItemContainers.Clear();
        foreach (ItemUnitResource itemUnit in itemUnits)
        {
            SpawnItemUnitAround(itemUnit, terrainBlock, ownerID, timeStamp, ntsItemContainers);
        }
        return new NTS_ItemContainersSpawn()
        {
            TimeStamp = timeStamp,
            NTS_ItemContainer = ntsItemContainers.ToArray()
        };
    }

    /// <summary>
    /// Repeats a spawn of the server: each pile is created on its block with the id the server
    /// gave it.
    /// </summary>
    public static void SpawnItemContrainersClient(ref NTS_ItemContainersSpawn nts)
    {
        if (nts.NTS_ItemContainer == null)
        {
            return;
        }
        for (int i = 0; i < nts.NTS_ItemContainer.Length; i++)
        {
            NTS_ItemContainer ntsItemContainer = nts.NTS_ItemContainer[i];
            TerrainBlock terrainBlock = NTIdentityManager.GetObjectAs<TerrainBlock>(ntsItemContainer.TerrainBlock);
            ItemUnitResource itemUnit = NTS_ItemUnitResource.ConvertTo(ntsItemContainer.NTS_ItemUnit);
            int ntIdentityID = ntsItemContainer.NTS_NTIdentity.ID;
            SpawnItemContainer(itemUnit, terrainBlock, ntsItemContainer.NTS_NTIdentity.OwnerID, nts.TimeStamp, ref ntIdentityID);
        }
    }

    public static void TrySpawnItemUnitServer(ItemUnitResource itemUnit, TerrainBlock terrainBlock, int ownerID)
    {
        TrySpawnItemUnitServer(new List<ItemUnitResource> { itemUnit }, terrainBlock, ownerID);
    }

    public static void TrySpawnItemUnitServer(List<ItemUnitResource> itemUnits, TerrainBlock terrainBlock, int ownerID)
    {
        NetworkItemManager.SendItemContainersSpawnServer(TrySpawnItemContainerWithoutSend(itemUnits, terrainBlock, ownerID));
    }

    /// <summary>
    /// Spawns each struct's unit on its own block (around it when that block is taken meanwhile).
    /// </summary>
    public static void TrySpawnItemUnitServerList(List<ItemContainerSpawnStruct> itemContainerSpawnStructs, int ownerID)
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        ntsItemContainers.Clear();
        foreach (ItemContainerSpawnStruct spawnStruct in itemContainerSpawnStructs)
        {
            SpawnItemUnitAround(spawnStruct.ItemUnitResource, spawnStruct.TerrainBlock, ownerID, timeStamp, ntsItemContainers);
        }
        NetworkItemManager.SendItemContainersSpawnServer(new NTS_ItemContainersSpawn() { TimeStamp = timeStamp, NTS_ItemContainer = ntsItemContainers.ToArray() });
    }

    /// <summary>
    /// The start items of a new game, spawned around the start block while the world is loading.
    /// </summary>
    public static void TrySpawnItemUnitLoadServer(ItemUnitResource itemUnit, TerrainBlock terrainBlock, int ownerID)
    {
        SpawnItemUnitAround(itemUnit, terrainBlock, ownerID, NTTimeManager.NTTimeGame, null);
    }

    /// <summary>
    /// Plans where traded goods go: for every unit, the free slots of the owner's item zones that
    /// take it and whose middle lies within maxDist of position, nearest zone first. Each planned
    /// slot becomes a spawn struct (at most MaxPerSlot units); what was planned is taken off
    /// itemUnitsToSpawn, and units that found no room stay there for the caller to drop elsewhere.
    /// </summary>
    public static void TrySpawnItemContainersTradeZones(List<ItemContainerSpawnStruct> itemContainerSpawnStructs, List<ItemUnitResource> itemUnitsToSpawn, Vector3 position, float maxDist, int ownerID)
    {
        List<TerrainZoneItems> zones = new List<TerrainZoneItems>();
        foreach (TerrainZoneItems terrainZoneItems in MainManager.TerrainZoneManager.TerrainZonesItems)
        {
            if (terrainZoneItems.NTIdentity.OwnerID == ownerID && Vector3.Distance(position, terrainZoneItems.MiddlePoint) <= maxDist)
            {
                zones.Add(terrainZoneItems);
            }
        }
        zones.Sort((a, b) => Vector3.Distance(position, a.MiddlePoint).CompareTo(Vector3.Distance(position, b.MiddlePoint)));

        HashSet<TerrainBlock> usedTerrainBlocks = new HashSet<TerrainBlock>();
        foreach (ItemContainerSpawnStruct spawnStruct in itemContainerSpawnStructs)
        {
            usedTerrainBlocks.Add(spawnStruct.TerrainBlock);
        }

        for (int i = 0; i < itemUnitsToSpawn.Count; i++)
        {
            ItemUnitResource itemUnit = itemUnitsToSpawn[i];
            if (itemUnit.IsNullOrZero())
            {
                continue;
            }
            int maxPerSlot = itemUnit.IsSpecialItem() ? 1 : Mathf.Max(1, itemUnit.Item.PSIResource.MaxPerSlot);

            foreach (TerrainZoneItems terrainZoneItems in zones)
            {
                if (itemUnit.Count <= 0)
                {
                    break;
                }
                if (!terrainZoneItems.CheckItemUnitValidOnZone(itemUnit))
                {
                    continue;
                }
                foreach (KeyValuePair<TerrainBlock, TerrainZoneSlot> kvp in terrainZoneItems.TerrainBlockZoneAreaDict)
                {
                    if (itemUnit.Count <= 0)
                    {
                        break;
                    }
                    if (usedTerrainBlocks.Contains(kvp.Key) || !IsTerrainBlockValidForItem(kvp.Key, ownerID))
                    {
                        continue;
                    }
                    ItemUnitResource part = itemUnit;
                    part.Count = Mathf.Min(itemUnit.Count, maxPerSlot);
                    itemUnit.Count -= part.Count;
                    usedTerrainBlocks.Add(kvp.Key);
                    itemContainerSpawnStructs.Add(new ItemContainerSpawnStruct() { ItemUnitResource = part, TerrainBlock = kvp.Key });
                }
            }

            if (itemUnit.Count <= 0)
            {
                itemUnitsToSpawn.RemoveAt(i--);
            }
            else
            {
                itemUnitsToSpawn[i] = itemUnit;
            }
        }
    }

    /// <summary>
    /// Splits one unit into piles of at most MaxPerSlot (a creature is always its own pile) on the
    /// nearest valid blocks. Spawned piles are added to ntsList when one is given. Units that find
    /// no block within MAX_SPAWN_RADIUS are logged and lost.
    /// </summary>
    private static void SpawnItemUnitAround(ItemUnitResource itemUnit, TerrainBlock terrainBlock, int ownerID, long timeStamp, List<NTS_ItemContainer> ntsList)
    {
        if (itemUnit.IsNullOrZero())
        {
            return;
        }
        int maxPerSlot = itemUnit.IsSpecialItem() ? 1 : Mathf.Max(1, itemUnit.Item.PSIResource.MaxPerSlot);
        int remaining = itemUnit.Count;
        while (remaining > 0)
        {
            TerrainBlock target = GetNearestValidTerrainBlockForItem(terrainBlock, ownerID);
            if (target == null)
            {
                Log.Writeln(Log.ERROR, "No free block for item " + itemUnit.Item.PSIItem.Title + " x" + remaining);
                return;
            }
            ItemUnitResource part = itemUnit;
            part.Count = Mathf.Min(remaining, maxPerSlot);
            remaining -= part.Count;

            int ntIdentityID = -1;
            ItemContainer itemContainer = SpawnItemContainer(part, target, ownerID, timeStamp, ref ntIdentityID);
            if (itemContainer != null && ntsList != null)
            {
                ntsList.Add(new NTS_ItemContainer()
                {
                    NTS_NTIdentity = new NTS_NTIdentity() { ID = itemContainer.NTIdentity.ID, OwnerID = itemContainer.NTIdentity.OwnerID },
                    NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(part),
                    TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(target)
                });
            }
        }
    }

    /// <summary>
    /// Creates one pile: a new id on the server (the given one on a client), the pile filled and
    /// placed, registered with the ItemContainerManager (and its decay updates when the item
    /// decays), and linked to the zone slot on its block.
    /// </summary>
    private static ItemContainer SpawnItemContainer(ItemUnitResource itemUnit, TerrainBlock terrainBlock, int ownerID, long timeStamp, ref int ntIdentityID)
    {
        if (itemUnit.IsNull() || terrainBlock == null)
        {
            Log.Writeln(Log.ERROR, "Can't spawn item container without item or block");
            return null;
        }

        ItemContainer itemContainer;
        if (instance != null && instance.PrefabItemContainer != null)
        {
            GameObject go = (GameObject)Instantiate(instance.PrefabItemContainer);
            itemContainer = go.GetComponent<ItemContainer>();
        }
        else
        {
            // Without the prefab (no scene set up) a bare pile is built from its two components.
            GameObject go = new GameObject("ItemContainer");
            itemContainer = go.AddComponent<ItemContainer>();
            itemContainer.ItemContainerStatusController = go.AddComponent<ItemContainerStatusController>();
        }
        NTIdentityManager.CreateNTId_SC(ref itemContainer.NTIdentity, itemContainer, ownerID, ref ntIdentityID);
        itemContainer.InitItemContainer(itemUnit, terrainBlock, timeStamp);
        MainManager.ItemContainerManager.AddItemContainer(itemContainer);
        if (itemUnit.Item.PSIDecay != null && itemUnit.Item.PSIDecay.PSIDecaySingleInfos.Count > 0)
        {
            MainManager.ItemContainerManager.AddItemContainerToUpdate(itemContainer);
        }
        LinkTerrainZone(itemContainer, timeStamp);
        return itemContainer;
    }

    /// <summary>
    /// A saved pile made again: its identity, item, block and decay come from the save
    /// (ItemContainer.LoadItemContainer), then it is registered like a new pile.
    /// </summary>
    public static ItemContainer LoadItemContainer(SaveItemContainer save)
    {
        ItemContainer itemContainer;
        if (instance != null && instance.PrefabItemContainer != null)
        {
            itemContainer = ((GameObject)Instantiate(instance.PrefabItemContainer)).GetComponent<ItemContainer>();
        }
        else
        {
            GameObject go = new GameObject("ItemContainer");
            itemContainer = go.AddComponent<ItemContainer>();
            itemContainer.ItemContainerStatusController = go.AddComponent<ItemContainerStatusController>();
        }
        itemContainer.LoadItemContainer(save);
        MainManager.ItemContainerManager.AddItemContainer(itemContainer);
        if (itemContainer.ItemSlot.ItemUnit.Item.PSIDecay != null && itemContainer.ItemSlot.ItemUnit.Item.PSIDecay.PSIDecaySingleInfos.Count > 0)
        {
            MainManager.ItemContainerManager.AddItemContainerToUpdate(itemContainer);
        }
        LinkTerrainZone(itemContainer, NTTimeManager.NTTimeGame);
        return itemContainer;
    }

    private static void LinkTerrainZone(ItemContainer itemContainer, long timeStamp)
    {
        TerrainZoneItemSlot terrainZoneItemSlot = MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(itemContainer.TerrainBlock);
        if (terrainZoneItemSlot != null)
        {
            MainManager.ItemContainerManager.InitTerrainZoneItemSlotWithItemContainer(terrainZoneItemSlot, timeStamp);
        }
        else
        {
            itemContainer.ReCheckDecayStatus(timeStamp);
        }
    }

    #endregion

    #region Change

    public static void ChangeItemContainerServer(ItemContainer itemContainer, int count)
    {
        ChangeItemContainer(itemContainer, count, NTTimeManager.NTTimeGame);
    }

    /// <summary>
    /// Sets each pile to its new count (counts[i] for itemContainers[i]) and returns the message.
    /// </summary>
    public static NTS_ItemContainersChange ChangeItemContainerServerWithoutSend(List<ItemContainer> itemContainers, List<int> counts, long timeStamp)
    {
        NTS_ItemContainerChange[] changes = new NTS_ItemContainerChange[itemContainers.Count];
        for (int i = 0; i < itemContainers.Count; i++)
        {
            changes[i] = new NTS_ItemContainerChange() { NTIdentityID = itemContainers[i].NTIdentity.ID, Count = counts[i] };
            ChangeItemContainer(itemContainers[i], counts[i], timeStamp);
        }
        return new NTS_ItemContainersChange()
        {
            TimeStamp = timeStamp,
            NTS_ItemContainerChange = changes
        };
    }

    public static void ChangeItemContainerClient(NTS_ItemContainersChange nts)
    {
        if (nts.NTS_ItemContainerChange == null)
        {
            return;
        }
        foreach (NTS_ItemContainerChange change in nts.NTS_ItemContainerChange)
        {
            ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(change.NTIdentityID);
            if (itemContainer != null)
            {
                ChangeItemContainer(itemContainer, change.Count, nts.TimeStamp);
            }
        }
    }

    /// <summary>
    /// The zone slot is unlinked while the count changes and linked again after it, so the zone
    /// counts follow. A count of 0 or less destroys the pile.
    /// </summary>
    private static void ChangeItemContainer(ItemContainer itemContainer, int count, long timeStamp)
    {
        if (itemContainer == null)
        {
            return;
        }
        if (count <= 0)
        {
            DestroyItemContainer(itemContainer, timeStamp);
            return;
        }
        itemContainer.ReLinkTerrainZoneItemSlot(false, timeStamp);
        itemContainer.SetCount(count);
        itemContainer.ReLinkTerrainZoneItemSlot(true, timeStamp);
    }

    /// <summary>
    /// Moves a pile whose block became unusable to the nearest valid block around it.
    /// </summary>
    public static void RespawnItemContainerServer(ItemContainer itemContainer)
    {
        if (itemContainer == null)
        {
            return;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        TerrainBlock oldTerrainBlock = itemContainer.TerrainBlock;

        // The pile's own block holds the pile, so it is never chosen: the pile always moves.
        TerrainBlock target = GetNearestValidTerrainBlockForItem(oldTerrainBlock, itemContainer.NTIdentity.OwnerID);
        if (target == null)
        {
            return;
        }

        itemContainer.ReLinkTerrainZoneItemSlot(false, timeStamp);
        itemContainer.LinkTerrainZoneItemSlot(null);
        itemContainer.ReInitTerrainBlock(target);
        MainManager.ItemContainerManager.RelinkItemContainer(itemContainer, oldTerrainBlock);
        LinkTerrainZone(itemContainer, timeStamp);
    }

    #endregion

    #region Destroy

    public static void DestroyItemContainerServer(ItemContainer itemContainer, DESTROY_TYPE destroyType)
    {
        if (itemContainer == null)
        {
            return;
        }
        DestroyItemContainer(itemContainer, NTTimeManager.NTTimeGame);
    }

    /// <summary>
    /// The list is only read, so a caller may pass its own working list.
    /// </summary>
    public static void DestroyItemContainerServer(List<ItemContainer> itemContainers, DESTROY_TYPE destroyType)
    {
        DestroyItemContainerServerWithoutSend(itemContainers, NTTimeManager.NTTimeGame, destroyType);
    }

    /// <summary>
    /// Destroys the piles and returns the message with their ids and the reason.
    /// </summary>
    public static NTS_ItemContainersDestroy DestroyItemContainerServerWithoutSend(List<ItemContainer> itemContainers, long timeStamp, DESTROY_TYPE destroyType)
    {
        List<ItemContainer> toDestroy = new List<ItemContainer>(itemContainers);
        int[] ids = new int[toDestroy.Count];
        for (int i = 0; i < toDestroy.Count; i++)
        {
            ids[i] = toDestroy[i] == null ? -1 : toDestroy[i].NTIdentity.ID;
        }
        foreach (ItemContainer itemContainer in toDestroy)
        {
            DestroyItemContainer(itemContainer, timeStamp);
        }
        return new NTS_ItemContainersDestroy()
        {
            TimeStamp = timeStamp,
            NTIdentidyIDs = ids,
            Reason = (byte)destroyType
        };
    }

    public static void DestroyItemContainerClient(NTS_ItemContainersDestroy nts)
    {
        if (nts.NTIdentidyIDs == null)
        {
            return;
        }
        foreach (int id in nts.NTIdentidyIDs)
        {
            DestroyItemContainer(NTIdentityManager.GetObjectAs<ItemContainer>(id), nts.TimeStamp);
        }
    }

    /// <summary>
    /// Takes RemoveCount units out of each struct's piles, in list order: a pile with no more than
    /// what is still due is destroyed, the last one is reduced.
    /// </summary>
    public static void RemoveItemContainerServer(List<ItemContainerDestroyStruct> itemContainerDestroyStructs, DESTROY_TYPE destroyType = DESTROY_TYPE.REMOVED)
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        foreach (ItemContainerDestroyStruct destroyStruct in itemContainerDestroyStructs)
        {
            int remaining = destroyStruct.RemoveCount;
            foreach (ItemContainer itemContainer in new List<ItemContainer>(destroyStruct.ItemContainers))
            {
                if (remaining <= 0)
                {
                    break;
                }
                if (itemContainer == null || itemContainer.ItemContainerStatusController.IsDestroyed)
                {
                    continue;
                }
                int count = itemContainer.ItemSlot.ItemUnit.Count;
                if (count <= remaining)
                {
                    remaining -= count;
                    DestroyItemContainer(itemContainer, timeStamp);
                }
                else
                {
                    ChangeItemContainer(itemContainer, count - remaining, timeStamp);
                    remaining = 0;
                }
            }
        }
    }

    /// <summary>
    /// Removes a pile on this side: zone slot unlinked, unregistered from the manager and the ids,
    /// then the pile itself destroyed. A pile already destroyed is left alone.
    /// </summary>
    public static void DestroyItemContainer(ItemContainer itemContainer, long timeStamp)
    {
        if (itemContainer == null || itemContainer.ItemContainerStatusController.IsDestroyed)
        {
            return;
        }
        itemContainer.ReLinkTerrainZoneItemSlot(false, timeStamp);
        MainManager.ItemContainerManager.RemoveItemContainer(itemContainer);
        MainManager.ItemContainerManager.RemoveItemContainerToUpdate(itemContainer);
        NTIdentityManager.DestroyNTIdentity(itemContainer.NTIdentity.ID);
        itemContainer.DestroyItemContainer();
    }

    #endregion

    #region Holders

    /// <summary>
    /// The model of a carried unit, placed in the transport holder. A carried creature has no model
    /// of its own (it is moved itself), so that gives null, as does an empty unit.
    /// </summary>
    public static GameObject TrySpawnItemUnitOnTransportHolder(ItemUnitResource itemUnit, Transform holder, Npc npc)
    {
        if (itemUnit.IsNull() || itemUnit.IsSpecialItem())
        {
            return null;
        }
        GameObject prefab = itemUnit.Item.PSIResource.PrefabTransport != null ? itemUnit.Item.PSIResource.PrefabTransport : itemUnit.Item.PSIResource.PrefabItem;
        return SpawnOnHolder(prefab, holder);
    }

    /// <summary>
    /// The weapon (or shield) model of an equipment item in a weapon holder; null for other items.
    /// </summary>
    public static GameObject TrySpawnItemOnWeaponHolder(Item item, Transform holder)
    {
        ItemEquipment itemEquipment = item as ItemEquipment;
        if (itemEquipment == null)
        {
            return null;
        }
        return SpawnOnHolder(itemEquipment.PSIEquipment.PrefabEquipment, holder);
    }

    /// <summary>
    /// The second model of an equipment item (e.g. the quiver of a bow), or null when it has none.
    /// </summary>
    public static GameObject TrySpawnItemOnSpecialHolder(Item item, Transform holder)
    {
        ItemEquipment itemEquipment = item as ItemEquipment;
        if (itemEquipment == null)
        {
            return null;
        }
        return SpawnOnHolder(itemEquipment.PSIEquipment.PrefabEquipment2, holder);
    }

    public static GameObject TrySpawnItemOnToolHolder(GameObject prefabTool, Transform holder)
    {
        return SpawnOnHolder(prefabTool, holder);
    }

    /// <summary>
    /// An instance of the prefab under the holder, keeping the prefab's local offset; null without
    /// a prefab.
    /// </summary>
    private static GameObject SpawnOnHolder(GameObject prefab, Transform holder)
    {
        if (prefab == null)
        {
            return null;
        }
        GameObject go = (GameObject)Instantiate(prefab, holder);
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        return go;
    }

    #endregion
}
