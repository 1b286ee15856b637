using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stockpile zone: colonists bring items to its blocks. Per item and form (normal or special)
/// the zone allows or refuses storage; the sort state of each resource type summarises its items.
/// Item counts stored in the zones of each owner are kept for trading and costs.
/// </summary>
public class TerrainZoneItems : TerrainZone
{
    public enum SORT_TYPE_STATE
    {
        ALLOWED,
        NOT_ALLOWED,
        MIXED,
    }

    /// <summary>
    /// Summary of one resource type: whether all, none or some of its items are allowed, for the
    /// normal and the special form.
    /// </summary>
    public class SortStateType
    {
        public SORT_TYPE_STATE SortStateTypeDefault = SORT_TYPE_STATE.ALLOWED;
        public SORT_TYPE_STATE SortStateTypeSpecial = SORT_TYPE_STATE.ALLOWED;
    }

    /// <summary>
    /// Stored item counts per owner ID, over all stockpile zones of that owner.
    /// </summary>
    public static Dictionary<int, TerrainZoneItemCountInfoContainer> TerrainZoneItemCountInfosDict = new Dictionary<int, TerrainZoneItemCountInfoContainer>();

    public Dictionary<int, TerrainZoneItemAllowedInfo> TerrainZoneItemAllowedInfos = new Dictionary<int, TerrainZoneItemAllowedInfo>();
    public Dictionary<ItemFunctions.ITEM_RESOURCE_TYPE, SortStateType> SortStateTypes = new Dictionary<ItemFunctions.ITEM_RESOURCE_TYPE, SortStateType>();

    private List<int> foundedSectionIds = new List<int>(16);

    #region Static
    /// <summary>
    /// Forgets all counts and gives every known owner an empty container, so lookups by owner
    /// always find one.
    /// </summary>
    public static void StaticInitAfterNewGameOrLoad()
    {
        TerrainZoneItemCountInfosDict.Clear();
        foreach (int aiPlayerID in AIPlayerManager.GetAllAIPlayerIDs())
        {
            GetOrCreateCountInfoContainer(aiPlayerID);
        }
    }

    private static TerrainZoneItemCountInfoContainer GetOrCreateCountInfoContainer(int ownerID)
    {
        TerrainZoneItemCountInfoContainer container;
        if (!TerrainZoneItemCountInfosDict.TryGetValue(ownerID, out container))
        {
            container = new TerrainZoneItemCountInfoContainer();
            TerrainZoneItemCountInfosDict.Add(ownerID, container);
        }
        return container;
    }

    /// <summary>
    /// Counts again what lies on the slots of all stockpile zones of the owner.
    /// </summary>
    public static void RecountOwner(int ownerID)
    {
        TerrainZoneItemCountInfoContainer container = GetOrCreateCountInfoContainer(ownerID);
        container.Clear();
        if (MainManager.TerrainZoneManager == null)
        {
            return;
        }
        foreach (TerrainZoneItems terrainZoneItems in MainManager.TerrainZoneManager.TerrainZonesItems)
        {
            if (terrainZoneItems.NTIdentity.OwnerID != ownerID)
            {
                continue;
            }
            foreach (KeyValuePair<TerrainBlock, TerrainZoneSlot> kvp in terrainZoneItems.TerrainBlockZoneAreaDict)
            {
                TerrainZoneItemSlot slot = kvp.Value as TerrainZoneItemSlot;
                if (slot == null || slot.IsDestroyed || slot.ItemContainer == null || slot.ItemContainer.ItemSlot.ItemUnit.IsNullOrZero())
                {
                    continue;
                }
                container.AddCount(slot.ItemContainer.ItemSlot.ItemUnit.Item, slot.ItemContainer.ItemSlot.ItemUnit.Count);
            }
        }
    }

    /// <summary>
    /// Units of the item the owner has stored in its stockpile zones; 0 for no item.
    /// </summary>
    public static int GetCountOfItemValuesTotal(Item item, int aiPlayerID)
    {
        if (item == null)
        {
            return 0;
        }
        RecountOwner(aiPlayerID);
        return TerrainZoneItemCountInfosDict[aiPlayerID].GetCount(item);
    }

    public static int GetCountOfItemValuesTotal(int itemID, int aiPlayerID)
    {
        return GetCountOfItemValuesTotal(ItemDataBase.GetItemByID(itemID), aiPlayerID);
    }

    /// <summary>
    /// Applies item rules received from another peer to the zone they belong to.
    /// </summary>
    public static void SetTerrainZoneItemsAllowedFromNTS(NTS_StateUpdateTerrainZoneItemsAllowed nts)
    {
        TerrainZoneItems terrainZoneItems = NTIdentityManager.GetObjectOfType<TerrainZoneItems>(nts.NTIdentityID);
        if (terrainZoneItems == null || nts.NTS_StateUpdateTerrainZoneItemAllowed == null)
        {
            return;
        }
        foreach (NTS_StateUpdateTerrainZoneItemAllowed ntsItem in nts.NTS_StateUpdateTerrainZoneItemAllowed)
        {
            TerrainZoneItemAllowedInfo allowedInfo = terrainZoneItems.GetOrCreateAllowedInfo(ntsItem.ItemID);
            if (ntsItem.Type >= allowedInfo.ATIs.Length)
            {
                continue;
            }
            allowedInfo.ATIs[ntsItem.Type].IsAllowed = ntsItem.IsAllowed;
            allowedInfo.ATIs[ntsItem.Type].IsSpecial = ntsItem.IsSpecial;
        }
        terrainZoneItems.RecalculateSortStateTypes();
        terrainZoneItems.RecaluclateAllSlotsValidity();
    }
    #endregion Static

    public override void Init(List<TerrainBlock> terrainBlocksZoneArea, long timeStamp)
    {
        TerrainZoneItemAllowedInfos.Clear();
        RecalculateSortStateTypes();
        base.Init(terrainBlocksZoneArea, timeStamp);
    }

    #region Allowed
    private TerrainZoneItemAllowedInfo GetOrCreateAllowedInfo(int itemID)
    {
        TerrainZoneItemAllowedInfo allowedInfo;
        if (!TerrainZoneItemAllowedInfos.TryGetValue(itemID, out allowedInfo))
        {
            allowedInfo = new TerrainZoneItemAllowedInfo(itemID);
            TerrainZoneItemAllowedInfos.Add(itemID, allowedInfo);
        }
        return allowedInfo;
    }

    /// <summary>
    /// Items without an entry are allowed.
    /// </summary>
    private bool IsItemAllowed(Item item, byte type)
    {
        TerrainZoneItemAllowedInfo allowedInfo;
        if (!TerrainZoneItemAllowedInfos.TryGetValue(item.PSIItem.ID, out allowedInfo))
        {
            return true;
        }
        return allowedInfo.ATIs[type].IsAllowed;
    }

    /// <summary>
    /// A unit carrying a creature is judged by the special form, every other unit by the normal
    /// form.
    /// </summary>
    public bool CheckItemUnitValidOnZone(ItemUnitResource itemUnit)
    {
        if (itemUnit.IsNull())
        {
            return false;
        }
        return IsItemAllowed(itemUnit.Item, itemUnit.IsSpecialItem() ? TerrainZoneItemAllowedInfo.TYPE_SPECIAL : TerrainZoneItemAllowedInfo.TYPE_DEFAULT);
    }

    /// <summary>
    /// Flips a whole resource type for one form: when all its items are allowed they all become
    /// refused, otherwise they all become allowed. Every change is sent as a state update.
    /// </summary>
    public void ChangeSortStateType(ItemFunctions.ITEM_RESOURCE_TYPE itemResourceType, byte type)
    {
        SORT_TYPE_STATE current = GetSortStateType(itemResourceType, type);
        bool isAllowed = current != SORT_TYPE_STATE.ALLOWED;

        foreach (Item item in ItemDataBase.GetResourceItemListSL(itemResourceType))
        {
            TerrainZoneItemAllowedInfo allowedInfo = GetOrCreateAllowedInfo(item.PSIItem.ID);
            allowedInfo.ATIs[type].IsAllowed = isAllowed;
            MainManager.NetworkMainManager.NetworkStateUpdateManager.NTTerrainZoneItemsStateUpdateController.AddItemAllowedChange(this, allowedInfo, type);
        }
        RecalculateSortStateTypes();
        RecaluclateAllSlotsValidity();
    }

    private SORT_TYPE_STATE GetSortStateType(ItemFunctions.ITEM_RESOURCE_TYPE itemResourceType, byte type)
    {
        bool isAnyAllowed = false;
        bool isAnyNotAllowed = false;
        foreach (Item item in ItemDataBase.GetResourceItemListSL(itemResourceType))
        {
            if (IsItemAllowed(item, type))
            {
                isAnyAllowed = true;
            }
            else
            {
                isAnyNotAllowed = true;
            }
        }
        if (isAnyAllowed && isAnyNotAllowed)
        {
            return SORT_TYPE_STATE.MIXED;
        }
        return isAnyNotAllowed ? SORT_TYPE_STATE.NOT_ALLOWED : SORT_TYPE_STATE.ALLOWED;
    }

    private void RecalculateSortStateTypes()
    {
        foreach (ItemFunctions.ITEM_RESOURCE_TYPE itemResourceType in System.Enum.GetValues(typeof(ItemFunctions.ITEM_RESOURCE_TYPE)))
        {
            SortStateType sortStateType;
            if (!SortStateTypes.TryGetValue(itemResourceType, out sortStateType))
            {
                sortStateType = new SortStateType();
                SortStateTypes.Add(itemResourceType, sortStateType);
            }
            sortStateType.SortStateTypeDefault = GetSortStateType(itemResourceType, TerrainZoneItemAllowedInfo.TYPE_DEFAULT);
            sortStateType.SortStateTypeSpecial = GetSortStateType(itemResourceType, TerrainZoneItemAllowedInfo.TYPE_SPECIAL);
        }
    }

    private void RecaluclateAllSlotsValidity()
    {
        foreach (KeyValuePair<TerrainBlock, TerrainZoneSlot> kvp in TerrainBlockZoneAreaDict)
        {
            ((TerrainZoneItemSlot)kvp.Value).RecaluclateValidity();
        }
    }
    #endregion Allowed

    #region Slots
    protected override void AddTerrainBlocksToTerrainZoneAreaDict(List<TerrainBlock> terrainBlocksZoneArea, long timeStamp)
    {
        foreach (TerrainBlock tb in terrainBlocksZoneArea)
        {
            TerrainZoneItemSlot terrainZoneItemSlot = new TerrainZoneItemSlot();
            terrainZoneItemSlot.TerrainZoneItem = this;
            terrainZoneItemSlot.TerrainBlock = tb;
            TerrainBlockZoneAreaDict.Add(tb, terrainZoneItemSlot);
            // A pile already lying on the block becomes part of the zone.
            MainManager.ItemContainerManager.InitTerrainZoneItemSlotWithItemContainer(terrainZoneItemSlot, timeStamp);
        }
        RecountOwner(NTIdentity.OwnerID);
    }

    protected override void DestroyTerrainZoneOnTerrainBlocks(List<TerrainBlock> terrainBlocks, long timeStamp)
    {
        foreach (TerrainBlock tb in terrainBlocks)
        {
            DestroyTerrainZoneSlot(tb, timeStamp);
        }
        RecalculateMeshAndIds();
    }

    /// <summary>
    /// The pile on the block stays where it is but is no longer part of the zone.
    /// </summary>
    public override void DestroyTerrainZoneSlot(TerrainBlock terrainBlock, long timeStamp)
    {
        TerrainZoneSlot terrainZoneSlot;
        if (!TerrainBlockZoneAreaDict.TryGetValue(terrainBlock, out terrainZoneSlot))
        {
            return;
        }
        TerrainZoneItemSlot terrainZoneItemSlot = (TerrainZoneItemSlot)terrainZoneSlot;
        terrainZoneItemSlot.DestroyTerrainZoneItemSlot();
        if (terrainZoneItemSlot.ItemContainer != null)
        {
            terrainZoneItemSlot.ItemContainer.LinkTerrainZoneItemSlot(null);
            terrainZoneItemSlot.ItemContainer = null;
        }
        TerrainBlockZoneAreaDict.Remove(terrainBlock);
        RecountOwner(NTIdentity.OwnerID);
    }

    public override void DestroyTerrainZone(long timeStamp)
    {
        // Copied, since removing slots changes the dictionary.
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>(GetTerrainZoneTerrainBlocksListSL());
        DestroyTerrainZoneOnTerrainBlocks(terrainBlocks, timeStamp);
    }

    /// <summary>
    /// The slot to bring the item unit to: a pile of the same item with room left is preferred,
    /// then an empty slot. Locked slots, slots of refused items and sections without a path from
    /// the block are skipped. Null when the item is not allowed or nothing fits.
    /// </summary>
    public TerrainZoneItemSlot GetNextValidTerrainBlockForItemAndValidPath(TerrainBlock terrainBlock, uint tpnl, ItemUnitResource itemUnit, int count)
    {
        if (terrainBlock == null || !CheckItemUnitValidOnZone(itemUnit))
        {
            return null;
        }

        foundedSectionIds.Clear();
        TerrainZoneItemSlot emptySlot = null;
        foreach (KeyValuePair<TerrainBlock, TerrainZoneSlot> kvp in TerrainBlockZoneAreaDict)
        {
            TerrainZoneItemSlot slot = (TerrainZoneItemSlot)kvp.Value;
            if (slot.IsDestroyed || slot.IsLockedItemContainerRequest())
            {
                continue;
            }

            if (slot.ItemContainer == null)
            {
                if (emptySlot == null && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(slot.TerrainBlock) == null && IsSectionReachable(slot, terrainBlock, tpnl))
                {
                    emptySlot = slot;
                }
                continue;
            }

            ItemUnitResource itemUnitSlot = slot.ItemContainer.ItemSlot.ItemUnit;
            if (itemUnitSlot.Item != itemUnit.Item || itemUnitSlot.IsSpecialItem() || itemUnit.IsSpecialItem() || slot.ItemContainer.IsLocked())
            {
                continue;
            }
            if (itemUnitSlot.Count + Mathf.Min(count, itemUnit.Count) > itemUnit.Item.PSIResource.MaxPerSlot)
            {
                continue;
            }
            if (IsSectionReachable(slot, terrainBlock, tpnl))
            {
                return slot;
            }
        }
        return emptySlot;
    }

    /// <summary>
    /// A section that failed the path check is remembered for the rest of the search.
    /// </summary>
    private bool IsSectionReachable(TerrainZoneItemSlot slot, TerrainBlock terrainBlock, uint tpnl)
    {
        if (foundedSectionIds.Contains(slot.SectionID))
        {
            return false;
        }
        if (TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, slot.TerrainBlock, tpnl))
        {
            return true;
        }
        foundedSectionIds.Add(slot.SectionID);
        return false;
    }
    #endregion Slots
}
