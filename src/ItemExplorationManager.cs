using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Explorer mode: some items stay hidden from a player (in the zone item menu) until that player
/// has come across them. Items are registered as locked (e.g. the items each animal kind locks,
/// added when the NpcManager starts); an item becomes explored for an owner as soon as a pile or a
/// unit of it is spawned for that owner. With explorer mode off nothing is locked.
/// </summary>
public static class ItemExplorationManager
{
    public enum ITEM_LOCK_TYPE { DEFAULT }

    private class LockInfo
    {
        public ITEM_LOCK_TYPE LockType;
        public int Value;
    }

    private static Dictionary<Item, LockInfo> itemsLocked = new Dictionary<Item, LockInfo>();
    private static Dictionary<int, HashSet<Item>> itemsExplored = new Dictionary<int, HashSet<Item>>();

    /// <summary>
    /// The json lock type key upper-cased and parsed; unknown or missing keys give DEFAULT.
    /// </summary>
    public static ITEM_LOCK_TYPE GetEffectItemLockTypeByKey(string key)
    {
        ITEM_LOCK_TYPE lockType;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out lockType) && Enum.IsDefined(typeof(ITEM_LOCK_TYPE), lockType))
        {
            return lockType;
        }
        return ITEM_LOCK_TYPE.DEFAULT;
    }

    /// <summary>
    /// Registers an item as locked until explored; a second call for the same item replaces its
    /// lock type and value.
    /// </summary>
    public static void AddItemLockedByScience(Item item, ITEM_LOCK_TYPE lockType, int value)
    {
        if (item == null)
        {
            return;
        }
        itemsLocked[item] = new LockInfo() { LockType = lockType, Value = value };
    }

    /// <summary>
    /// True when explorer mode is on, the item is registered as locked and the owner has not come
    /// across it yet.
    /// </summary>
    public static bool IsItemExplorerLocked(Item item, int ownerID)
    {
        if (Settings.EXPLORER_MODE == Settings.EXPLORERMODE.OFF || item == null || !itemsLocked.ContainsKey(item))
        {
            return false;
        }
        HashSet<Item> explored;
        return !(itemsExplored.TryGetValue(ownerID, out explored) && explored.Contains(item));
    }

    /// <summary>
    /// A pile appeared (or changed owner): its item is explored for the pile's owner.
    /// </summary>
    public static void RecheckItemContainerSpawn(ItemContainer itemContainer)
    {
        if (itemContainer == null || itemContainer.ItemSlot == null)
        {
            return;
        }
        TrySetExplored(itemContainer.ItemSlot.ItemUnit.Item, itemContainer.NTIdentity.OwnerID);
    }

    /// <summary>
    /// A unit was handed to an owner (e.g. equipped from a build component): its item is explored
    /// for that owner.
    /// </summary>
    public static void RecheckItemUnitSpawn(ItemUnitResource itemUnit, TerrainBlock terrainBlock, int ownerID)
    {
        TrySetExplored(itemUnit.Item, ownerID);
    }

    private static void TrySetExplored(Item item, int ownerID)
    {
        if (item == null || ownerID < 0 || !itemsLocked.ContainsKey(item))
        {
            return;
        }
        HashSet<Item> explored;
        if (!itemsExplored.TryGetValue(ownerID, out explored))
        {
            explored = new HashSet<Item>();
            itemsExplored.Add(ownerID, explored);
        }
        if (explored.Add(item) && ownerID == NTSettings.MAIN_OWNER_ID && !NTSettings.IS_LOADING_ITEMS)
        {
            UpdateUIs();
        }
    }

    /// <summary>
    /// Shows or hides the zone menu's item entries by the current locks.
    /// </summary>
    public static void UpdateUIs()
    {
        if (MainManager.UIManager == null)
        {
            return;
        }
        MainManager.UIManager.UIMainActionMenusPanelScript.UIZoneMenuPanelScript.UIZoneMenuItemsPanelScript.ReInitExplorerMode();
    }

    public static void DestroyAll()
    {
        itemsLocked.Clear();
        itemsExplored.Clear();
    }
}
