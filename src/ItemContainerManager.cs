/*
 * Keeps a registry of item containers keyed by terrain block and answers NPC job searches over it.
 * Validators, steered by the static ICVALID_ flags, pick containers; the Create... methods order
 * them by distance and priority into the shared SortedItemContainers list; and the TryCreate...
 * methods turn that order into ItemContainerCollector pickups capped by count. Server methods
 * change state locally, then send an NTS_ message whose client handler replays the same shared
 * action; this covers pickups, equipping, unequipping and ownership overtakes. The class also
 * builds drops for dead or bed-immobilized creatures, gathers containers to remove from item
 * zones, and maps decay keys to enums. Many methods return reused buffer lists, so a result stays
 * valid only until the next call that fills the same buffer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemContainerManager : MonoBehaviour
{
    /// <summary>
    /// One container per terrain block: AddItemContainer and RelinkItemContainer use
    /// Dictionary.Add, which throws ArgumentException when the block already has an entry. Every
    /// search below walks this dictionary, so its enumeration order, not distance, decides what the
    /// first-match lookups return.
    /// </summary>
    public Dictionary<TerrainBlock, ItemContainer> itemContainers = new Dictionary<TerrainBlock, ItemContainer>();
    /// <summary>
    /// Holds only containers whose unit references a Creature; kept in step with itemContainers by
    /// the add and remove paths, with a Contains guard against duplicates.
    /// </summary>
    public List<ItemContainer> ItemContainersSpecial = new List<ItemContainer>();
    /// <summary>
    /// Containers whose unit ItemFunctions.IsRelatedItem accepts; filled and emptied alongside
    /// itemContainers.
    /// </summary>
    public List<ItemContainer> ItemContainersRelated = new List<ItemContainer>();
    /// <summary>
    /// Containers checked for decay on each UpdateItemContainerManagerServer pass; as a HashSet,
    /// adding the same container twice keeps a single entry.
    /// </summary>
    public HashSet<ItemContainer> itemContainersToUpdate = new HashSet<ItemContainer>();
    /// <summary>
    /// Shared result buffer of every CreateSortedItemContainerList... method; each call clears it,
    /// so a list returned earlier changes under its caller on the next search.
    /// </summary>
    public List<ItemContainer> SortedItemContainers = new List<ItemContainer>(1024);
    /// <summary>
    /// Scratch list filled during one UpdateItemContainerManagerServer pass, so no destroy runs
    /// while itemContainersToUpdate is being enumerated.
    /// </summary>
    private List<ItemContainer> itemContainersToDestroy = new List<ItemContainer>();

    /// <summary>
    /// Reused result of GetAllValidItemsZoneSearch, holding one entry per distinct Item rather than
    /// per container.
    /// </summary>
    private List<Item> existingItems = new List<Item>();
    /// <summary>
    /// Orders items by the SEARCH_ fields that GetAllValidItemsZoneSearch writes onto them.
    /// </summary>
    private ItemComparer itemComparer = new ItemComparer();

    /// <summary>
    /// Reused buffer returned by GetAllExistingFoodItemsWOAutoConsume and then filtered in place by
    /// GetAllExistingInsectAttackMealItems.
    /// </summary>
    private List<ItemFood> existingItemsFood = new List<ItemFood>();
    private List<ItemSubstance> existingItemsSubstance = new List<ItemSubstance>();
    /// <summary>
    /// Set by TryCreateICC_1 to the SortedItemContainers instance itself, so any other sorted-list
    /// search between TryCreateICC_1 and TryCreateICC_2 rewrites what TryCreateICC_2 reads.
    /// </summary>
    private List<ItemContainer> itemContainersSortedIC = new List<ItemContainer>();
    /// <summary>
    /// Path cache for the ICC sequence, mapping a container to whether a path from the search block
    /// was found. Only TryCreateICC_0 clears it, so answers carry across several TryCreateICC_2
    /// calls for the same origin.
    /// </summary>
    private Dictionary<ItemContainer, bool> itemContainersPathFound = new Dictionary<ItemContainer, bool>();
    private List<ItemContainer> neededItemContainers = new List<ItemContainer>();
    /// <summary>
    /// Destroy and change lists for the equip messages; ToChange and ToChangeCount are parallel,
    /// entry i of the count list being the new count of entry i of the container list.
    /// </summary>
    private List<ItemContainer> itemContainersEquipToDestroy = new List<ItemContainer>();
    private List<ItemContainer> itemContainersEquipToChange = new List<ItemContainer>();
    private List<int> itemContainersEquipToChangeCount = new List<int>();
    /// <summary>
    /// Units displaced or dropped by equip, unequip and creature death, turned into containers
    /// through one spawn call.
    /// </summary>
    private List<ItemUnitResource> itemUnitsToSpawn = new List<ItemUnitResource>();

    /// <summary>
    /// Static buffer shared by CreateTerrainZonesItemPriorityList and
    /// CreateTerrainZonesPlantPriorityList; either call overwrites the list the other one returned.
    /// </summary>
    private static List<TerrainZone> terrainZonesSearch = new List<TerrainZone>();

    /// <summary>
    /// Static result buffer of the three-argument GetItemContainersZoneRemove.
    /// </summary>
    private static List<ItemContainer> itemContainersZoneRemove = new List<ItemContainer>();
    /// <summary>
    /// Static candidate list that the zone-remove search sorts before picking.
    /// </summary>
    private static List<ItemContainer> itemContainersZoneRemoveList = new List<ItemContainer>();

    /// <summary>
    /// NTIdentity IDs of containers for which this client has sent an overtake request and not yet
    /// received the server's answer; used to block repeated requests.
    /// </summary>
    private static HashSet<int> ItemsWFSVOverTake = new HashSet<int>();

    /// <summary>
    /// Status2 thresholds read by the validators; IC_STATUS_CHECK_INVALID turns a check off. Like
    /// the flags below, these are global state: a caller sets them before a search, and every
    /// validator run reads them until they are reset.
    /// </summary>
    public static float ICVALID_UNDERSTATUS2 = IC_STATUS_CHECK_INVALID;
    public static float ICVALID_OVERSTATUS2 = IC_STATUS_CHECK_INVALID;

    /// <summary>
    /// When true, CheckICValid_IsOnlySpoilingCreaturesAllowed rejects containers holding a
    /// decomposing creature.
    /// </summary>
    public static bool ICVALID_ISONLYSPOILINGCREATURESALLOWED = false;
    /// <summary>
    /// When false, CheckICValid_IsItemContainerImmobilizedAllowed rejects containers holding a
    /// creature that is not dead.
    /// </summary>
    public static bool ICVALID_ISITEMCONTAINERIMMIBILIZEDALLOWED = false;
    /// <summary>
    /// When false, containers whose unit has TransportType 1 are rejected.
    /// CreateSortedItemContainerListOfItemWithoutTPNLAndPriorityCheckCheck switches it on only
    /// around its validation loop.
    /// </summary>
    public static bool IC_VALID_ISITEMCONTAINERIGNOREFORBID = false;

    /// <summary>
    /// float.MinValue sentinel; being a const, it can serve as the initial value of the static
    /// thresholds above.
    /// </summary>
    public const float IC_STATUS_CHECK_INVALID = float.MinValue;

    private struct ItemSortHelper
    {
        public Item item;
        public float MinDist;
        public bool IsPriority;
    }

    /// <summary>
    /// Tears down every registered container: first its own DestroyAll, then its GameObject through
    /// DestroyImmediate, so it is gone within this call. The registries and the pending overtake
    /// IDs are then cleared.
    /// </summary>
    public void DestroyAll()
    {
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            kvp.Value.DestroyAll();
            DestroyImmediate(kvp.Value.gameObject);
        }
        ItemsWFSVOverTake.Clear();
        itemContainers.Clear();
        itemContainersToUpdate.Clear();
        SortedItemContainers.Clear();
        ItemContainersSpecial.Clear();
        ItemContainersRelated.Clear();
    }

    /// <summary>
    /// Registers a container as special only when its unit references a Creature, then refreshes
    /// the zone achievements of the container's owner.
    /// </summary>
    public void TryAddSpecialItemContainer(ItemContainer itemContainer)
    {
        if (itemContainer.ItemSlot.ItemUnit.ReferencedObject is Creature && !ItemContainersSpecial.Contains(itemContainer))
        {
            ItemContainersSpecial.Add(itemContainer);
            AIAchievementManager.UpdateZoneAchievements(itemContainer.NTIdentity.OwnerID);
        }
    }

    /// <summary>
    /// Mirror of TryAddSpecialItemContainer; List.Remove on a container not in the list does
    /// nothing, yet achievements are still refreshed for any creature container.
    /// </summary>
    private void TryRemoveSpecialItemContainer(ItemContainer itemContainer)
    {
        if (itemContainer.ItemSlot.ItemUnit.ReferencedObject is Creature)
        {
            ItemContainersSpecial.Remove(itemContainer);
            AIAchievementManager.UpdateZoneAchievements(itemContainer.NTIdentity.OwnerID);
        }
    }


    /// <summary>
    /// The Add is unconditional, so each call for an accepted container adds one more entry.
    /// </summary>
    public void TryAddReleatedItemContainer(ItemContainer itemContainer)
    {
        //add cases by items here
        if (ItemFunctions.IsRelatedItem(itemContainer.ItemSlot.ItemUnit))
        {
            ItemContainersRelated.Add(itemContainer);
        }

    }

    public void TryRemoveReleatedItemContainer(ItemContainer itemContainer)
    {
        //add cases by items here
        if (ItemFunctions.IsRelatedItem(itemContainer.ItemSlot.ItemUnit))
        {
            ItemContainersRelated.Remove(itemContainer);
        }
    }

    /// <summary>
    /// Registers the container under its current TerrainBlock and parents its transform to this
    /// manager. Dictionary.Add throws if that block is taken, before the special and related lists
    /// are touched.
    /// </summary>
    public void AddItemContainer(ItemContainer itemContainer)
    {
        itemContainers.Add(itemContainer.TerrainBlock, itemContainer);
        itemContainer.transform.SetParent(transform);

        TryAddSpecialItemContainer(itemContainer);
        TryAddReleatedItemContainer(itemContainer);
    }

    /// <summary>
    /// Unregisters by the container's current block, so that block must still be the one it was
    /// registered under; RelinkItemContainer has to run first after a move.
    /// </summary>
    public void RemoveItemContainer(ItemContainer itemContainer)
    {
        itemContainers.Remove(itemContainer.TerrainBlock);

        TryRemoveSpecialItemContainer(itemContainer);
        TryRemoveReleatedItemContainer(itemContainer);


    }

    /// <summary>
    /// Moves the dictionary entry from oldTerrainBlock to the container's current block, which must
    /// already be set. If the new block is taken, Add throws after the old entry has already been
    /// removed.
    /// </summary>
    public void RelinkItemContainer(ItemContainer itemContainer, TerrainBlock oldTerrainBlock)
    {
        itemContainers.Remove(oldTerrainBlock);
        itemContainers.Add(itemContainer.TerrainBlock, itemContainer);
    }

    public void AddItemContainerToUpdate(ItemContainer itemContainer)
    {
        itemContainersToUpdate.Add(itemContainer);
    }

    public void RemoveItemContainerToUpdate(ItemContainer itemContainer)
    {
        itemContainersToUpdate.Remove(itemContainer);
    }

    /// <summary>
    /// A container whose full decay value is zero or below is queued for destruction. A dead
    /// creature body whose current decay info has reached DECOMPOSE, and which is not yet
    /// decomposing, is switched to decomposing. Queued containers are reported to NpcJobManager one
    /// by one and then destroyed together as DESTROY_TYPE.DECAYED.
    /// </summary>
    public void UpdateItemContainerManagerServer()
    {
        itemContainersToDestroy.Clear();
        foreach (ItemContainer itemContainer in itemContainersToUpdate)
        {
            if (itemContainer.GetFullDecayValue() <= 0)
            {
                itemContainersToDestroy.Add(itemContainer);
            }
            // a body whose decay reached its decompose stage decomposes (the disposal's job takes it)
            CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(itemContainer.ItemSlot.ItemUnit.ReferencedObject);
            // The decompose switch also runs for a container queued just above, since destruction
            // only happens after the loop.
            if (statusController != null && statusController.IsDead() && !statusController.IsDecomposing() && itemContainer.GetCurrentPSIDecayInfo().DecayRotType == DECAY_ROT_TYPE.DECOMPOSE)
            {
                statusController.SetDecomposingServer();
            }
        }
        foreach (ItemContainer itemContainer in itemContainersToDestroy)
        {
            NpcJobManager.CheckItemContainerDestroyServer(itemContainer);
        }

        // Skips the destroy call entirely on a pass where nothing decayed.
        if (itemContainersToDestroy.Count != 0)
        {
            ItemCreator.DestroyItemContainerServer(itemContainersToDestroy, ItemCreator.DESTROY_TYPE.DECAYED);
        }
    }

    public void ResetTransparency()
    {
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            kvp.Value.ResetTransparency();
        }
    }

    /// <summary>
    /// Builds a list of distinct Items held in containers, skipping any container for which
    /// IsValidOnTerrainZoneItemSlot is true, and sorts it with ItemComparer. The per-item aggregate
    /// lives on the Item itself, in SEARCH_IsPriority and SEARCH_MinDist. Example: an item in
    /// containers at squared distances 25 and 9 ends with SEARCH_MinDist 9.
    /// </summary>
    public List<Item> GetAllValidItemsZoneSearch(Vector3 searchPosition, bool isSearchPriorityFirst)
    {
        existingItems.Clear();
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (kvp.Value.IsValidOnTerrainZoneItemSlot())
            {
                continue;
            }

            Item item = kvp.Value.ItemSlot.ItemUnit.Item;

            //fetch the min distance of the current itemcontainer 
            //and compare it with the minimal saved distance at the item
            float minDistance = float.MaxValue;
            // A container without a transform keeps float.MaxValue, so it never lowers the item's
            // stored minimum.
            if (kvp.Value.transform != null)
            {
                minDistance = Vector3.SqrMagnitude(searchPosition - kvp.Value.transform.position);
            }

            // Once any container of the item is priority, the item's flag stays true for the rest
            // of the pass.
            if (!item.SEARCH_IsPriority && kvp.Value.ItemSlot.ItemUnit.IsPriority())
            {
                item.SEARCH_IsPriority = true;
            }

            if (item.SEARCH_MinDist > minDistance)
            {
                item.SEARCH_MinDist = minDistance;
            }

            
            // Several containers can hold the same Item; the Contains check keeps one list entry
            // per Item.
            if (!existingItems.Contains(kvp.Value.ItemSlot.ItemUnit.Item))
            {
                existingItems.Add(kvp.Value.ItemSlot.ItemUnit.Item);
            }
        }
       

        existingItems.Sort(itemComparer);

        // Resets the SEARCH_ fields after sorting so the next call starts from false and
        // float.MaxValue. Without this, a minimum or priority left from an earlier search position
        // would leak into the next sort.
        foreach (Item item in existingItems)
        {
            item.SEARCH_IsPriority = false;
            item.SEARCH_MinDist = float.MaxValue;
        }


        return existingItems;
    }

    /// <summary>
    /// Collects distinct ItemFood items in containers owned by ownerID, leaving out
    /// FOOD_TYPE.NOT_AUTO_CONSUME, and returns the reused existingItemsFood buffer.
    /// </summary>
    public List<ItemFood> GetAllExistingFoodItemsWOAutoConsume(int ownerID)
    {
        existingItemsFood.Clear();
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (!(kvp.Value.ItemSlot.ItemUnit.Item is ItemFood))
            {
                continue;
            }

            if (((ItemFood)kvp.Value.ItemSlot.ItemUnit.Item).PSIFood.FoodType == ItemFoodManager.FOOD_TYPE.NOT_AUTO_CONSUME)
            {
                continue;
            }

            if (kvp.Value.NTIdentity.OwnerID != ownerID)
            {
                continue;
            }

            //Check Existing
            if (existingItemsFood.Contains((ItemFood)kvp.Value.ItemSlot.ItemUnit.Item))
            {
                continue;
            }

            existingItemsFood.Add((ItemFood)kvp.Value.ItemSlot.ItemUnit.Item);
        }

        return existingItemsFood;
    }

    /// <summary>
    /// Reads substance items from ItemDataBase, not from the registered containers, and keeps those
    /// whose PSIConsume allows breakdown.
    /// </summary>
    public List<ItemSubstance> GetAllExistingSubstanceItems()
    {
        existingItemsSubstance.Clear();

        // This local shadows the field existingItems; the field is not touched here.
        List<Item> existingItems = ItemDataBase.GetAllSubstanceItemListSL();
        foreach (Item item in existingItems)
        {
            if(!(item is ItemSubstance))
            {
                continue;
            }

            if(!((ItemSubstance)item).PSIConsume.IsAllowedBreakDown)
            {
                continue;
            }

            existingItemsSubstance.Add((ItemSubstance)item);
        }

        return existingItemsSubstance;
    }

    /// <summary>
    /// Filters the food list in place, so the return value is the same existingItemsFood buffer,
    /// and a list obtained earlier from GetAllExistingFoodItemsWOAutoConsume loses the removed
    /// entries too.
    /// </summary>
    public List<ItemFood> GetAllExistingInsectAttackMealItems(int ownerID)
    {
        List<ItemFood> existingItems = GetAllExistingFoodItemsWOAutoConsume(ownerID);
        for(int i=0; i<existingItems.Count; i++)
        {
            if (!ItemFoodManager.IsInsectTargetItem(existingItems[i].PSIFood.FoodType))
            {
                // The i-- after RemoveAt makes the loop revisit the index that now holds the next
                // element; removing at 2 shifts element 3 down to 2, and the increment brings i
                // back to 2.
                existingItems.RemoveAt(i--);
            }
        }
        return existingItems;
    }



    /// <summary>
    /// Server side of one pickup step from a collector's current container. It takes the smaller of
    /// the unit count and RemoveCount, lowers RemoveCount by that amount, applies the pickup
    /// locally, sends the same message to clients, and then lets CombatManager check the unit's
    /// referenced object. Example: unit count 3 and RemoveCount 5 give count 3, leaving RemoveCount
    /// 2.
    /// </summary>
    public static void ItemContainerCollectorActionServer(ItemContainerCollector itemContainerCollector, Creature creature)
    {
        ItemContainer itemContainer = itemContainerCollector.GetCurrentItemContainer();
        ItemUnitResource itemUnit = itemContainer.ItemSlot.ItemUnit;
        int count = itemUnit.Count < itemContainerCollector.RemoveCount ? itemUnit.Count : itemContainerCollector.RemoveCount;
        itemContainerCollector.RemoveCount -= count;

        // The time stamp is taken once and carried in the message, so server and clients read
        // decay at the same moment.
        NTS_CreaturePickUpItemContainer nts = new NTS_CreaturePickUpItemContainer()
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            NTIdentityIDCreature = creature.NTIdentity.ID,
            NTIdentityIDItemContainer = itemContainer.NTIdentity.ID,
            Count = count
        };

        ItemContainerCollectorAction(nts);

        MainManager.NetworkMainManager.NetworkNpcManager.SendCreaturePickUpItemContainer(nts);

        CombatManager.CheckCombatStopWhenImmobilizeChange(itemUnit.ReferencedObject);
    }

    public static void ItemContainerCollectorActionClient(NTS_CreaturePickUpItemContainer nts)
    {
        ItemContainerCollectorAction(nts);
    }

    /// <summary>
    /// Shared by server and client. It moves nts.Count units into the NPC's transport unit, copying
    /// the item, the decay value at the message time stamp and the status fields from the
    /// container, then reduces the container. Count is added rather than assigned, so units already
    /// in transport are kept while the item is overwritten with the container's.
    /// </summary>
    private static void ItemContainerCollectorAction(NTS_CreaturePickUpItemContainer nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDCreature);
        ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentityIDItemContainer);

        //init items in creature use controller
        npc.NpcItemUseController.ItemUnitTransport.Item = itemContainer.ItemSlot.ItemUnit.Item;
        npc.NpcItemUseController.ItemUnitTransport.Count += nts.Count;
        npc.NpcItemUseController.ItemUnitTransport.Status.StatusDecay = itemContainer.GetDecayValueAtTimeStamp(nts.TimeStamp);
        npc.NpcItemUseController.ItemUnitTransport.Status.Status2 = itemContainer.ItemSlot.ItemUnit.Status.Status2;
        npc.NpcItemUseController.ItemUnitTransport.Status.TransportType = 0;
        npc.NpcItemUseController.ItemUnitTransport.Status.Quality = itemContainer.ItemSlot.ItemUnit.Status.Quality;
        npc.NpcItemUseController.ItemUnitTransport.Status.RelatedControllerType = itemContainer.ItemSlot.ItemUnit.Status.RelatedControllerType;
        npc.NpcItemUseController.ItemUnitTransport.Status.RelatedControllerTypeID = itemContainer.ItemSlot.ItemUnit.Status.RelatedControllerTypeID;
        npc.NpcItemUseController.ItemUnitTransport.ReferencedObject = itemContainer.ItemSlot.ItemUnit.ReferencedObject;
        npc.NpcItemUseController.IsHoldPriorityItem = itemContainer.ItemSlot.ItemUnit.IsPriority();
        npc.NpcItemUseController.TryResetItemUnitTransport();
        npc.NpcItemUseController.TryRadiationSourceAction();

        //Unlink and Destroyitemcontainer
        itemContainer.ReLinkTerrainZoneItemSlot(false, nts.TimeStamp);
        itemContainer.ItemSlot.ItemUnit.Count -= nts.Count;
        itemContainer.ReLinkTerrainZoneItemSlot(true, nts.TimeStamp);

        itemContainer.ItemSlot.UpdateUIIconItemCountPanelScript();

        // A container whose count reaches exactly zero is destroyed at the message time stamp.
        if (itemContainer.ItemSlot.ItemUnit.Count == 0)
        {
            ItemCreator.DestroyItemContainer(itemContainer, nts.TimeStamp);
        }
    }

    /// <summary>
    /// Server pickup of a loose item unit rather than a container: the unit travels in its NTS
    /// form, is applied locally, then sent.
    /// </summary>
    public static void ItemUnitAddCreatureActionServer(ItemUnitResource itemUnit, Creature creature)
    {
        NTS_CreaturePickUpItemUnit nts = new NTS_CreaturePickUpItemUnit()
        {
           NTIdentityIDCreature = creature.NTIdentity.ID,
           NTS_ItemUnitResource = NTS_ItemUnitResource.ConvertFrom(itemUnit)
        };

        ItemUnitAddCreatureAction(nts);

        MainManager.NetworkMainManager.NetworkNpcManager.SendCreaturePickUpItemUnit(nts);
    }

    public static void ItemUnitAddCreatureActionClient(NTS_CreaturePickUpItemUnit nts)
    {
        ItemUnitAddCreatureAction(nts);
    }

    /// <summary>
    /// Replaces the NPC's transport unit entirely, unlike the container pickup, which adds to the
    /// count; both sides rebuild the unit from the NTS form.
    /// </summary>
    private static void ItemUnitAddCreatureAction(NTS_CreaturePickUpItemUnit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDCreature);
        ItemUnitResource itemUnit = NTS_ItemUnitResource.ConvertTo(nts.NTS_ItemUnitResource);

        npc.NpcItemUseController.ItemUnitTransport = itemUnit;
        npc.NpcItemUseController.TryResetItemUnitTransport();
        npc.NpcItemUseController.TryRadiationSourceAction();
    }

    //# ITEMCONTAINER ZONE METHODS #

    public static void ItemContainerTerrainZoneTargetAction(ItemContainerTerrainZoneTarget itemContainerTerrainZoneTarget, ItemUnitResource itemUnit, Npc npc)
    {

        // Drops itemUnit into the target's zone slot: it spawns a new container when the slot is
        // empty, otherwise it raises the existing container's count by itemUnit.Count. SetLockedNT
        // is called with false before the change and with true after it, both with the NPC's
        // owner.
        TerrainZoneItemSlot terrainZoneItemSlot = itemContainerTerrainZoneTarget.TerrainZoneItemSlot;

        ItemContainer itemContainer = terrainZoneItemSlot.ItemContainer;

        itemContainerTerrainZoneTarget.SetLockedNT(npc, false, npc.NTIdentity.OwnerID);

        if (itemContainer == null)
        {
            ItemCreator.TrySpawnItemUnitServer(itemUnit, terrainZoneItemSlot.TerrainBlock, npc.NTIdentity.OwnerID);
        }
        else
        {
            // Example: the slot container holds 6 and the unit brings 4, so the container is
            // changed to 10.
            ItemCreator.ChangeItemContainerServer(itemContainer, itemContainer.ItemSlot.ItemUnit.Count + itemUnit.Count);
        }

        itemContainerTerrainZoneTarget.SetLockedNT(npc, true, npc.NTIdentity.OwnerID);
    }

    /// <summary>
    /// Filters registered containers with ICValidFunction against a list of items, where a
    /// container passes if any item passes, and drops those whose block index lies beyond maxDist.
    /// It then fills SortedItemContainers in the order TDistanceSearch.SearchSL returns from the
    /// origin block and returns that shared buffer.
    /// </summary>
    public List<ItemContainer> CreateSortedItemContainerListOfItemsIC(TerrainBlock terrainBlock, List<Item> items, int ownerID, Func<ItemContainer, Item, int, bool> ICValidFunction, float maxDist = Mathf.Infinity, bool isSearchPriority = false)
    {
        SortedItemContainers.Clear();

        // TDistanceSearch is static shared state; clearing it first drops members left by any
        // earlier search.
        TDistanceSearch.Clear();

        //short check if existing before
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            bool isExisting = false;
            foreach (Item item in items)
            {
                if (!ICValidFunction(kvp.Value, item, ownerID))
                {
                    continue;
                }
                isExisting = true;
                break;
            }
            if (!isExisting)
            {
                continue;
            }

            // The squared distance is compared with maxDist squared, which avoids a square root.
            // Example: maxDist 1000 allows a squared index distance up to 1,000,000, while the
            // default Infinity squared stays Infinity, so nothing is dropped.
            float dist = Vector3.SqrMagnitude(kvp.Key.TerrainBlockIndex - terrainBlock.TerrainBlockIndex);
            if (dist > maxDist * maxDist)
            {
                continue;
            }

            TDistanceSearch.Add(kvp.Value, TF.GetTerrainBlockGlobalPosition(kvp.Value.TerrainBlock), 0);
        }

        List<TDistanceMember> listOfItemContainersByDist = TDistanceSearch.SearchSL(TF.GetTerrainBlockGlobalPosition(terrainBlock), TDistanceSearch.MODE.SEARCH_3D, false);

        // Two passes keep search order inside each group. Example: order A, B, C, D with B and D
        // priority gives B, D, A, C.
        if (isSearchPriority)
        {

            foreach (TDistanceMember tDistanceMember in listOfItemContainersByDist)
            {
                ItemContainer itemContainer = (ItemContainer)tDistanceMember.ReferencedObject;

                if (itemContainer.ItemSlot.ItemUnit.IsPriority())
                {
                    SortedItemContainers.Add(itemContainer);
                }
            }

            foreach (TDistanceMember tDistanceMember in listOfItemContainersByDist)
            {
                ItemContainer itemContainer = (ItemContainer)tDistanceMember.ReferencedObject;

                if (!itemContainer.ItemSlot.ItemUnit.IsPriority())
                {
                    SortedItemContainers.Add(itemContainer);
                }
            }
        }
        else
        {
            foreach (TDistanceMember tDistanceMember in listOfItemContainersByDist)
            {
                ItemContainer itemContainer = (ItemContainer)tDistanceMember.ReferencedObject;

                SortedItemContainers.Add(itemContainer);
            }
        }

        return SortedItemContainers;
    }

    /// <summary>
    /// Like the multi-item search for one item, but each candidate also needs a terrain path for
    /// tpnl from terrainBlock. It takes the first container SearchSL returns from the origin and
    /// searches again from that container's position with Settings.MAX_ITEMFOUND_SEARCH_SOUROUND
    /// passed in. The result is therefore ordered around that first hit rather than around the
    /// origin.
    /// </summary>
    public List<ItemContainer> CreateSortedItemContainerListOfItem(TerrainBlock terrainBlock, uint tpnl, Item item, int ownerID, Func<ItemContainer, Item, int, bool> ICValidFunction, float maxDist = Mathf.Infinity, bool isSearchPriority = false)
    {
        SortedItemContainers.Clear();

        TDistanceSearch.Clear();

        //short check if existing before
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (!ICValidFunction(kvp.Value, item, ownerID))
            {
                continue;
            }

            // The path check runs before the distance check, so each valid candidate costs a path
            // query even if maxDist then drops it.
            bool isTerrainPathFound = TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, kvp.Value.TerrainBlock, tpnl);
            if (!isTerrainPathFound)
            {
                continue;
            }

            float dist = Vector3.SqrMagnitude(kvp.Key.TerrainBlockIndex - terrainBlock.TerrainBlockIndex);
            if (dist > maxDist * maxDist)
            {
                continue;
            }

            TDistanceSearch.Add(kvp.Value, TF.GetTerrainBlockGlobalPosition(kvp.Value.TerrainBlock), 0);
        }
       

        List<TDistanceMember> listOfItemContainersByDist = TDistanceSearch.SearchSL(TF.GetTerrainBlockGlobalPosition(terrainBlock), TDistanceSearch.MODE.SEARCH_3D, false);
        // With no candidate, the just-cleared buffer is returned empty.
        if(listOfItemContainersByDist.Count == 0)
        {
            return SortedItemContainers;
        }
        // The first member SearchSL returned becomes the centre of a second search over the same
        // TDistanceSearch members, and the second result replaces the first.
        ItemContainer searchTarget = (ItemContainer)listOfItemContainersByDist[0].ReferencedObject;

        //Then Again
        listOfItemContainersByDist = TDistanceSearch.SearchSL(TF.GetTerrainBlockGlobalPosition(searchTarget.TerrainBlock), Settings.MAX_ITEMFOUND_SEARCH_SOUROUND, TDistanceSearch.MODE.SEARCH_3D, false);

        if (isSearchPriority)
        {

            foreach (TDistanceMember tDistanceMember in listOfItemContainersByDist)
            {
                ItemContainer itemContainer = (ItemContainer)tDistanceMember.ReferencedObject;

                if (itemContainer.ItemSlot.ItemUnit.IsPriority())
                {
                    SortedItemContainers.Add(itemContainer);
                }
            }

            foreach (TDistanceMember tDistanceMember in listOfItemContainersByDist)
            {
                ItemContainer itemContainer = (ItemContainer)tDistanceMember.ReferencedObject;

                if (!itemContainer.ItemSlot.ItemUnit.IsPriority())
                {
                    SortedItemContainers.Add(itemContainer);
                }
            }
        }
        else
        {
            foreach (TDistanceMember tDistanceMember in listOfItemContainersByDist)
            {
                ItemContainer itemContainer = (ItemContainer)tDistanceMember.ReferencedObject;

                SortedItemContainers.Add(itemContainer);
            }
        }

        return SortedItemContainers;
    }

    /// <summary>
    /// Single-item search with no path or priority handling. With isIgnoreForbid, the static
    /// IC_VALID_ISITEMCONTAINERIGNOREFORBID is set only for the validation loop, so validators
    /// calling CheckICValid_IsItemContainerIgnoreForbid accept TransportType 1 containers there.
    /// The flag is reset before the distance search runs.
    /// </summary>
    public List<ItemContainer> CreateSortedItemContainerListOfItemWithoutTPNLAndPriorityCheckCheck(TerrainBlock terrainBlock, Item item, int ownerID, Func<ItemContainer, Item, int, bool> ICValidFunction, float maxDist = Mathf.Infinity, bool isIgnoreForbid = false)
    {
        SortedItemContainers.Clear();

        TDistanceSearch.Clear();

        if (isIgnoreForbid)
        {
            IC_VALID_ISITEMCONTAINERIGNOREFORBID = true;
        }

        //short check if existing before
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (!ICValidFunction(kvp.Value, item, ownerID))
            {
                continue;
            }

            float dist = Vector3.SqrMagnitude(kvp.Key.TerrainBlockIndex - terrainBlock.TerrainBlockIndex);
            if (dist > maxDist * maxDist)
            {
                continue;
            }

            TDistanceSearch.Add(kvp.Value, TF.GetTerrainBlockGlobalPosition(kvp.Value.TerrainBlock), 0);
        }

        if (isIgnoreForbid)
        {
            IC_VALID_ISITEMCONTAINERIGNOREFORBID = false;
        }


        List<TDistanceMember> listOfItemContainersByDist = TDistanceSearch.SearchSL(TF.GetTerrainBlockGlobalPosition(terrainBlock), TDistanceSearch.MODE.SEARCH_3D, false);

        foreach (TDistanceMember tDistanceMember in listOfItemContainersByDist)
        {
            ItemContainer itemContainer = (ItemContainer)tDistanceMember.ReferencedObject;

            SortedItemContainers.Add(itemContainer);
        }

        return SortedItemContainers;
    }

    /// <summary>
    /// Preset that disables type filtering; CheckICValid_LookingForType passes everything while the
    /// active filter has IsNull set.
    /// </summary>
    public static ICValidType ICVALIDTYPENULL = new ICValidType() { IsNull = true };

    /// <summary>
    /// The active type filter read by CheckICValid_LookingForType; it starts disabled.
    /// </summary>
    public static ICValidType ICVALID_ISLOOKINGFORTYPE = new ICValidType() { IsNull = true };

    /// <summary>
    /// True only for a non-null unit that references a Creature whose status controller reports
    /// decomposing.
    /// </summary>
    public static bool IsSpecial(ItemUnitResource itemUnit)
    {
        if (itemUnit.IsNull())
        {
            return false;
        }
        return itemUnit.ReferencedObject is Creature && Creature.TryGetStatusControllerOfCreature(itemUnit.ReferencedObject).IsDecomposing();
    }

    /// <summary>
    /// Filter for CheckICValid_LookingForType: IsNull turns it off, Type is compared with IsType,
    /// and IsSpecial additionally demands IsSpecial on the unit.
    /// </summary>
    public struct ICValidType
    {
        public bool IsNull;
        public byte Type;
        public bool IsSpecial;
    }

    /// <summary>
    /// Returns 1 when the unit references an Npc owned by ownerID, otherwise 0.
    /// </summary>
    public static byte IsType(ItemUnitResource itemUnit, int ownerID)
    {
        if (itemUnit.IsNull())
        {
            return 0;
        }
        if (itemUnit.ReferencedObject is Npc && ((Npc)itemUnit.ReferencedObject).NTIdentity.OwnerID == ownerID)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Example: Type 1 with IsSpecial false accepts only containers holding an Npc of ownerID,
    /// while Type 0 accepts every other container.
    /// </summary>
    public static bool CheckICValid_LookingForType(ItemContainer itemContainer, int ownerID)
    {
        if (ICVALID_ISLOOKINGFORTYPE.IsNull)
        {
            return true;
        }

        if (ICVALID_ISLOOKINGFORTYPE.IsSpecial)
        {
            if (itemContainer != null)
            {
                if (!IsSpecial(itemContainer.ItemSlot.ItemUnit))
                {
                    return false;
                }
            }
        }

        if (ICVALID_ISLOOKINGFORTYPE.Type != IsType(itemContainer.ItemSlot.ItemUnit, ownerID))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Passes when disabled or when Status2 is at most the threshold; a threshold of 0.5 accepts
    /// 0.5 and rejects 0.6.
    /// </summary>
    public static bool CheckICValid_UnderStatus2(ItemContainer itemContainer)
    {
        if (ICVALID_UNDERSTATUS2 == IC_STATUS_CHECK_INVALID)
        {
            return true;
        }
        return itemContainer.ItemSlot.ItemUnit.Status.Status2 <= ICVALID_UNDERSTATUS2;
    }

    /// <summary>
    /// Strictly greater: a threshold of 0.5 rejects 0.5 and accepts 0.6. Setting both thresholds
    /// gives the window above the over value up to and including the under value.
    /// </summary>
    public static bool CheckICValid_OverStatus2(ItemContainer itemContainer)
    {
        if (ICVALID_OVERSTATUS2 == IC_STATUS_CHECK_INVALID)
        {
            return true;
        }
        return itemContainer.ItemSlot.ItemUnit.Status.Status2 > ICVALID_OVERSTATUS2;
    }

    /// <summary>
    /// While the flag is set, containers holding a decomposing creature fail; everything else
    /// passes, including a null container.
    /// </summary>
    public static bool CheckICValid_IsOnlySpoilingCreaturesAllowed(ItemContainer itemContainer)
    {
        if (ICVALID_ISONLYSPOILINGCREATURESALLOWED)
        {
            if (itemContainer != null)
            {
                if (itemContainer.ItemSlot.ItemUnit.ReferencedObject is Creature && Creature.TryGetStatusControllerOfCreature(itemContainer.ItemSlot.ItemUnit.ReferencedObject).IsDecomposing())
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Unless the flag allows it, a container holding a creature that is not dead fails; units that
    /// are not creatures pass.
    /// </summary>
    public static bool CheckICValid_IsItemContainerImmobilizedAllowed(ItemContainer itemContainer)
    {
        if (!ICVALID_ISITEMCONTAINERIMMIBILIZEDALLOWED)
        {
            if (itemContainer != null)
            {
                if (itemContainer.ItemSlot.ItemUnit.ReferencedObject is Creature && !Creature.TryGetStatusControllerOfCreature(itemContainer.ItemSlot.ItemUnit.ReferencedObject).IsDead())
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Unless the flag is set, a container whose unit has TransportType 1 fails.
    /// </summary>
    public static bool CheckICValid_IsItemContainerIgnoreForbid(ItemContainer itemContainer)
    {
        if (!IC_VALID_ISITEMCONTAINERIGNOREFORBID)
        {
            if (itemContainer != null)
            {
                if (itemContainer.ItemSlot.ItemUnit.Status.TransportType == 1)
                {
                    return false;
                }

            }
        }
        return true;
    }

    /// <summary>
    /// Applies only the immobilized-creature rule, none of the other checks.
    /// </summary>
    public static bool ICCheckItemContainerValid(ItemContainer itemContainer)
    {
        if (!CheckICValid_IsItemContainerImmobilizedAllowed(itemContainer))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// General validator: the owner and the exact item must match, and the container must be
    /// unlocked and transportable before the flag-driven checks run; every check must pass.
    /// </summary>
    public static bool ICValidFunctionAll(ItemContainer itemContainer, Item item, int ownerID)
    {
        if (itemContainer.NTIdentity.OwnerID != ownerID)
        {
            return false;
        }
        if (itemContainer.ItemSlot.ItemUnit.Item != item)
        {
            return false;
        }
        if (itemContainer.IsLocked())
        {
            return false;
        }
        if (itemContainer.IsNotTransportableGeneral())
        {
            return false;
        }
        if (!CheckICValid_IsOnlySpoilingCreaturesAllowed(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_IsItemContainerImmobilizedAllowed(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_IsItemContainerIgnoreForbid(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_LookingForType(itemContainer, ownerID))
        {
            return false;
        }
        if (!CheckICValid_UnderStatus2(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_OverStatus2(itemContainer))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same checks as ICValidFunctionAll, and it also rejects containers for which
    /// IsValidOnTerrainZoneItemSlot is true.
    /// </summary>
    public static bool ICValidFunctionNotInRightZone(ItemContainer itemContainer, Item item, int ownerID)
    {
        if (itemContainer.NTIdentity.OwnerID != ownerID)
        {
            return false;
        }
        if (itemContainer.ItemSlot.ItemUnit.Item != item)
        {
            return false;
        }
        if (itemContainer.IsLocked())
        {
            return false;
        }
        if (itemContainer.IsValidOnTerrainZoneItemSlot())
        {
            return false;
        }
        if (itemContainer.IsNotTransportableGeneral())
        {
            return false;
        }
        if (!CheckICValid_IsOnlySpoilingCreaturesAllowed(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_IsItemContainerImmobilizedAllowed(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_IsItemContainerIgnoreForbid(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_LookingForType(itemContainer, ownerID))
        {
            return false;
        }
        if (!CheckICValid_UnderStatus2(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_OverStatus2(itemContainer))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Consumable variant: it needs GetCountMultiLock above zero and tests IsMultiLocked instead of
    /// IsLocked, and it skips both Status2 checks.
    /// </summary>
    public static bool ICValidFunctionAllConsumeable(ItemContainer itemContainer, Item item, int ownerID)
    {
        if (itemContainer.NTIdentity.OwnerID != ownerID)
        {
            return false;
        }
        if (itemContainer.ItemSlot.ItemUnit.Item != item)
        {
            return false;
        }
        if (itemContainer.GetCountMultiLock() <= 0)
        {
            return false;
        }
        if (itemContainer.IsMultiLocked())
        {
            return false;
        }
        if (itemContainer.IsNotTransportableGeneral())
        {
            return false;
        }
        if (!CheckICValid_IsOnlySpoilingCreaturesAllowed(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_IsItemContainerImmobilizedAllowed(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_IsItemContainerIgnoreForbid(itemContainer))
        {
            return false;
        }
        if (!CheckICValid_LookingForType(itemContainer, ownerID))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// First step of the ICC sequence: clears the path cache. It must run again whenever the origin
    /// block or tpnl changes, because the cache is keyed by container alone.
    /// </summary>
    public void TryCreateICC_0()
    {
        itemContainersPathFound.Clear();
    }

    /// <summary>
    /// Second step: collects containers of any of the items within 1000, without path checks, into
    /// itemContainersSortedIC for the TryCreateICC_2 calls that follow.
    /// </summary>
    public void TryCreateICC_1(TerrainBlock terrainBlock, List<Item> items, int ownerID, Func<ItemContainer, Item, int, bool> ICValidFunction)
    {
        itemContainersSortedIC = CreateSortedItemContainerListOfItemsIC(terrainBlock, items, ownerID, ICValidFunction, 1000f);
    }

    /// <summary>
    /// Third step, repeatable per item. It walks the stored list, computes each container's path
    /// once and caches it, keeps containers of this item, and stops at
    /// Settings.NPCJOB_MAX_ITEMCONTAINERS containers or when maxCount is reached. It returns null
    /// for null input, an empty stored list, or a mustFitMaxCount request that was not met.
    /// </summary>
    public ItemContainerCollector TryCreateICC_2(TerrainBlock terrainBlock, uint tpnl, ItemResource item, int ownerID, bool mustFitMaxCount, int maxCount = -1)
    {
        if (terrainBlock == null || item == null)
        {
            return null;
        }
        // -1 asks for a full slot, and larger requests are clamped too; with MaxPerSlot 20, a
        // maxCount of 50 becomes 20.
        if (maxCount == -1 || maxCount > item.PSIResource.MaxPerSlot)
        {
            maxCount = item.PSIResource.MaxPerSlot;
        }

        if (itemContainersSortedIC.Count == 0)
        {
            return null;
        }

        //need itemContainerWithCount
        neededItemContainers.Clear();
        int count = 0;
        bool isMaxCountReached = false;
        foreach (ItemContainer itemContainer in itemContainersSortedIC)
        {
            // A cached false skips at once; an uncached container is checked once and the answer
            // kept for later calls.
            if (itemContainersPathFound.ContainsKey(itemContainer))
            {
                if (!itemContainersPathFound[itemContainer])
                {
                    continue;
                }
            }
            else
            {
                itemContainersPathFound.Add(itemContainer, TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, itemContainer.TerrainBlock, tpnl));
            }


            if (!itemContainersPathFound[itemContainer])   //no path found
            {
                continue;
            }

            // The path lookup runs before this item check, so containers of the other items from
            // the multi-item list get cached as well.
            if (itemContainer.ItemSlot.ItemUnit.Item != item)  //for safety double check item must be in
            {
                continue;
            }

            neededItemContainers.Add(itemContainer);
            count += itemContainer.ItemSlot.ItemUnit.Count;

            // The container cap is tested before maxCount, so when the same container hits both,
            // isMaxCountReached stays false and count keeps its unclamped sum.
            if (neededItemContainers.Count >= Settings.NPCJOB_MAX_ITEMCONTAINERS)
            {
                break;
            }

            // Example: maxCount 10 with containers of 4, 4 and 5 gives sums of 4, 8 and 13; the
            // third stops the loop and count becomes 10.
            if (count >= maxCount)
            {
                isMaxCountReached = true;
                count = maxCount;
                break;
            }
        }

        if (mustFitMaxCount && (!isMaxCountReached))
        {
            return null;
        }

        ItemContainerCollector itemContainerCollector = new ItemContainerCollector(neededItemContainers, count);

        return itemContainerCollector;
    }

    /// <summary>
    /// Finds the container whose unit references specialObject, by reference, and wraps it with
    /// RemoveCount 1. If that container has no path, null is returned at once without looking at
    /// other containers.
    /// </summary>
    public ItemContainerCollector TryCreateItemContainerCollectorForSpecialItem(TerrainBlock terrainBlock, uint tpnl, object specialObject)
    {
        //just iterate above all itemcontainers cause special not contains amount

        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (kvp.Value.ItemSlot.ItemUnit.ReferencedObject == specialObject)
            {
                bool isTerrainPathFound = TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, kvp.Value.TerrainBlock, tpnl);
                if (!isTerrainPathFound)
                {
                    return null;
                }

                ItemContainerCollector itemContainerCollector = new ItemContainerCollector();
                itemContainerCollector.Item = kvp.Value.ItemSlot.ItemUnit.Item;
                itemContainerCollector.RemoveCount = 1;
                itemContainerCollector.ItemContainers.Add(kvp.Value);

                return itemContainerCollector;
            }
        }

        return null;
    }

    /// <summary>
    /// Path-checked single-item version of TryCreateICC_2. The list from
    /// CreateSortedItemContainerListOfItem within 1000 has already passed ICValidFunction and the
    /// path test, so entries are taken in order until the container cap or maxCount.
    /// </summary>
    public ItemContainerCollector TryCreateItemContainerCollectorForItem(TerrainBlock terrainBlock, uint tpnl, ItemResource item, int ownerID, bool mustFitMaxCount, Func<ItemContainer, Item, int, bool> ICValidFunction, int maxCount = -1, bool isSearchPriority = false)
    {
        if (terrainBlock == null || item == null)
        {
            return null;
        }
        if (maxCount == -1 || maxCount > item.PSIResource.MaxPerSlot)
        {
            maxCount = item.PSIResource.MaxPerSlot;
        }

        List<ItemContainer> itemContainers = CreateSortedItemContainerListOfItem(terrainBlock, tpnl, item, ownerID, ICValidFunction, 1000f, isSearchPriority);
        if (itemContainers.Count == 0)
        {
            return null;
        }

        //need itemContainerWithCount
        neededItemContainers.Clear();
        int count = 0;
        bool isMaxCountReached = false;
        foreach (ItemContainer itemContainer in itemContainers)
        {
            neededItemContainers.Add(itemContainer);
            count += itemContainer.ItemSlot.ItemUnit.Count;

            if (neededItemContainers.Count >= Settings.NPCJOB_MAX_ITEMCONTAINERS)
            {
                break;
            }

            if (count >= maxCount)
            {
                isMaxCountReached = true;
                count = maxCount;
                break;
            }
        }

        if (mustFitMaxCount && (!isMaxCountReached))
        {
            return null;
        }

        ItemContainerCollector itemContainerCollector = new ItemContainerCollector(neededItemContainers, count);

        return itemContainerCollector;
    }

    /// <summary>
    /// Takes the first container of the sorted list with its whole count.
    /// </summary>
    public ItemContainerCollector TryCreateItemContainerCollectorForOneItem(TerrainBlock terrainBlock, uint tpnl, Item item, int ownerID, Func<ItemContainer, Item, int, bool> ICValidFunction)
    {
        if (terrainBlock == null || item == null)
        {
            return null;
        }

        List<ItemContainer> itemContainers = CreateSortedItemContainerListOfItem(terrainBlock, tpnl, item, ownerID, ICValidFunction, 1000f);
        if (itemContainers.Count == 0)
        {
            return null;
        }

        ItemContainerCollector itemContainerCollector = new ItemContainerCollector(itemContainers[0], itemContainers[0].ItemSlot.ItemUnit.Count, false);

        return itemContainerCollector;
    }

    /// <summary>
    /// Uses ICValidFunctionAllConsumeable and takes one unit from the first container whose
    /// GetCountMultiLock is not zero; count is 1 however much the container holds.
    /// </summary>
    public ItemContainerCollector TryCreateItemContainerCollectorForConsumableItem(TerrainBlock terrainBlock, uint tpnl, ItemResource item, int ownerID)
    {
        if (terrainBlock == null || item == null)
        {
            return null;
        }

        List<ItemContainer> itemContainers = CreateSortedItemContainerListOfItem(terrainBlock, tpnl, item, ownerID, ICValidFunctionAllConsumeable, 1000f);
        if (itemContainers.Count == 0)
        {
            return null;
        }

        //need itemContainerWithCount
        neededItemContainers.Clear();
        int count = 0;
        foreach (ItemContainer itemContainer in itemContainers)
        {
            if (itemContainer.GetCountMultiLock() != 0)
            {
                neededItemContainers.Add(itemContainer);
                count = 1;
                break;
            }
        }

        if (count == 0)
        {
            return null;
        }

        ItemContainerCollector itemContainerCollector = new ItemContainerCollector(neededItemContainers, count);

        return itemContainerCollector;
    }

    /// <summary>
    /// Finds a zone slot that can store the unit. The owner's item zones that accept it are tried
    /// from the highest priority down, nearest first within each level, and the first zone offering
    /// a slot with a valid path wins.
    /// </summary>
    public static ItemContainerTerrainZoneTarget TryCreateItemContainerTerrainZoneTarget(TerrainBlock terrainBlock, uint tpnl, ItemUnitResource itemUnit, int count, int ownerID)
    {
        if (terrainBlock == null || itemUnit.Item == null)
        {
            return null;
        }

        List<TerrainZone> list = CreateTerrainZonesItemPriorityList(terrainBlock, itemUnit, ownerID);

        TerrainZoneItemSlot terrainZoneItemSlot = null;
        // The foreach casts each TerrainZone to TerrainZoneItems; the list only holds zones taken
        // from TerrainZonesItems.
        foreach (TerrainZoneItems terrainZoneItems in list)
        {
            terrainZoneItemSlot = terrainZoneItems.GetNextValidTerrainBlockForItemAndValidPath(terrainBlock, tpnl, itemUnit, count);
            if (terrainZoneItemSlot != null)
            {
                break;
            }
        }
        if (terrainZoneItemSlot == null)
        {
            return null;
        }

        return new ItemContainerTerrainZoneTarget()
        {
            TerrainZoneItemSlot = terrainZoneItemSlot
        };
    }

    /// <summary>
    /// Puts the matching zones into TPrioritySearch by priority and middle point, then reads levels
    /// 9 down to 0, each ordered by GetTPriorityMembersListByDistance from the top middle of
    /// terrainBlock. Zones whose priority lies outside 0 to 9 are never read back. TPrioritySearch
    /// is static shared state, so it is cleared before and after.
    /// </summary>
    private static List<TerrainZone> CreateTerrainZonesItemPriorityList(TerrainBlock terrainBlock, ItemUnitResource itemUnit, int ownerID)
    {
        terrainZonesSearch.Clear();
        TPrioritySearch.Clear();

        foreach (TerrainZoneItems terrainZoneItems in MainManager.TerrainZoneManager.TerrainZonesItems)
        {
            if (terrainZoneItems.NTIdentity.OwnerID != ownerID)
            {
                continue;
            }

            if (!terrainZoneItems.CheckItemUnitValidOnZone(itemUnit))
            {
                continue;
            }

            TPrioritySearch.Add(terrainZoneItems, terrainZoneItems.BCMPriorityController.Priority, terrainZoneItems.MiddlePoint);
        }

        for (int i = 9; i >= 0; i--)
        {
            List<TPriorityMember> list = TPrioritySearch.GetTPriorityMembersListByDistance(i, TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock));

            foreach (TPriorityMember tPriorityMember in list)
            {
                terrainZonesSearch.Add((TerrainZone)tPriorityMember.ReferencedObject);
            }
        }
        TPrioritySearch.Clear();

        return terrainZonesSearch;
    }

    /// <summary>
    /// Same ordering for the owner's plant zones, with no acceptance check; it shares
    /// terrainZonesSearch, so either priority-list method overwrites the list the other returned.
    /// </summary>
    public static List<TerrainZone> CreateTerrainZonesPlantPriorityList(TerrainBlock terrainBlock, int ownerID)
    {
        terrainZonesSearch.Clear();
        TPrioritySearch.Clear();

        foreach (TerrainZonePlants terrainZonePlants in MainManager.TerrainZoneManager.TerrainZonesPlants)
        {
            if (terrainZonePlants.NTIdentity.OwnerID != ownerID)
            {
                continue;
            }

            TPrioritySearch.Add(terrainZonePlants, terrainZonePlants.BCMPriorityController.Priority, terrainZonePlants.MiddlePoint);
        }

        for (int i = 9; i >= 0; i--)
        {
            List<TPriorityMember> list = TPrioritySearch.GetTPriorityMembersListByDistance(i, TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock));

            foreach (TPriorityMember tPriorityMember in list)
            {
                terrainZonesSearch.Add((TerrainZone)tPriorityMember.ReferencedObject);
            }
        }
        TPrioritySearch.Clear();

        return terrainZonesSearch;
    }

    /// <summary>
    /// Returns the first slot to prepare from the plant zones in priority order, or null when no
    /// zone offers one.
    /// </summary>
    public static TerrainZonePlantSlot TryCreateValidTerrainPlantSlotTargetPrepare(TerrainBlock terrainBlock, uint tpnl, int ownerID)
    {
        if (terrainBlock == null)
        {
            return null;
        }

        List<TerrainZone> list = CreateTerrainZonesPlantPriorityList(terrainBlock, ownerID);

        TerrainZonePlantSlot terrainZonePlantSlot = null;
        foreach (TerrainZonePlants terrainZonePlants in list)
        {
            terrainZonePlantSlot = terrainZonePlants.TryGetTerrainZonePlantSlotToPrepare(terrainBlock, tpnl, ownerID);
            if (terrainZonePlantSlot != null)
            {
                break;
            }
        }
        if (terrainZonePlantSlot == null)
        {
            return null;
        }

        return terrainZonePlantSlot;
    }

    /// <summary>
    /// Harvest counterpart of the prepare search, walking the same zone order.
    /// </summary>
    public static TerrainZonePlantSlot TryCreateValidTerrainPlantSlotTargetHarvest(TerrainBlock terrainBlock, uint tpnl, int ownerID)
    {
        if (terrainBlock == null)
        {
            return null;
        }

        List<TerrainZone> list = CreateTerrainZonesPlantPriorityList(terrainBlock, ownerID);

        TerrainZonePlantSlot terrainZonePlantSlot = null;
        foreach (TerrainZonePlants terrainZonePlants in list)
        {
            terrainZonePlantSlot = terrainZonePlants.TryGetTerrainZonePlantSlotToHarvest(terrainBlock, tpnl, ownerID);
            if (terrainZonePlantSlot != null)
            {
                break;
            }
        }
        if (terrainZonePlantSlot == null)
        {
            return null;
        }


        return terrainZonePlantSlot;
    }





    /// <summary>
    /// Returns the first unlocked container of the item that has a path, in dictionary order rather
    /// than the nearest.
    /// </summary>
    public ItemContainer GetItemContainerWithItem(TerrainBlock terrainBlock, uint tpnl, Item item)
    {
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (kvp.Value.ItemSlot.ItemUnit.Item != item)
            {
                continue;
            }

            if (kvp.Value.IsLocked())
            {
                continue;
            }

            bool isTerrainPathFound = TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, kvp.Value.TerrainBlock, tpnl);
            if (!isTerrainPathFound)
            {
                continue;
            }
            return kvp.Value;
        }

        return null;
    }

    /// <summary>
    /// Matches the unit's ReferencedObject by reference and returns the first match in dictionary
    /// order.
    /// </summary>
    public ItemContainer GetItemContainerWithSpecialItem(object referecnedObject)
    {
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (kvp.Value.ItemSlot.ItemUnit.ReferencedObject == referecnedObject)
            {
                return kvp.Value;
            }
        }

        return null;
    }


    /// <summary>
    /// Path-checked collector for one known container. maxCount -1 takes the whole count; any other
    /// value is used as given, without comparing it to the count, and no Item is set on the
    /// collector.
    /// </summary>
    public ItemContainerCollector TryCreateItemContainerCollectorForItemContainer(TerrainBlock terrainBlock, uint tpnl, ItemContainer itemContainer, int maxCount = -1)
    {
        bool isTerrainPathFound = TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, itemContainer.TerrainBlock, tpnl);
        if (!isTerrainPathFound)
        {
            return null;
        }

        ItemContainerCollector itemContainerCollector = new ItemContainerCollector();
        itemContainerCollector.ItemContainers.Add(itemContainer);
        itemContainerCollector.RemoveCount = maxCount == -1 ? itemContainer.ItemSlot.ItemUnit.Count : maxCount;

        return itemContainerCollector;
    }

    /// <summary>
    /// Links a zone slot and the container already on its block in both directions, then rechecks
    /// decay at timeStamp; it does nothing when the slot or the container is missing.
    /// </summary>
    public void InitTerrainZoneItemSlotWithItemContainer(TerrainZoneItemSlot terrainZoneItemSlot, long timeStamp)
    {
        if (terrainZoneItemSlot == null)
        {
            return;
        }
        ItemContainer itemContainer = GetItemContainerAtTerrainBlock(terrainZoneItemSlot.TerrainBlock);
        if (itemContainer == null)
        {
            return;
        }
        terrainZoneItemSlot.RelinkNewItemContainer(itemContainer, timeStamp);
        itemContainer.LinkTerrainZoneItemSlot(terrainZoneItemSlot);
        itemContainer.ReCheckDecayStatus(timeStamp);
    }

    /// <summary>
    /// Same selection as GetItemContainerWithItem: the first unlocked container with a path, in
    /// dictionary order.
    /// </summary>
    public ItemContainer TryGetItemContainerWithItem(TerrainBlock terrainBlock, uint tpnl, Item item)
    {
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (kvp.Value.ItemSlot.ItemUnit.Item != item)
            {
                continue;
            }

            if (kvp.Value.IsLocked())
            {
                continue;
            }

            bool isTerrainPathFound = TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, kvp.Value.TerrainBlock, tpnl);
            if (!isTerrainPathFound)
            {
                continue;
            }
            return kvp.Value;
        }

        return null;
    }

    /// <summary>
    /// The ContainsKey guard turns a missing block into null instead of a KeyNotFoundException.
    /// </summary>
    public ItemContainer GetItemContainerAtTerrainBlock(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || !itemContainers.ContainsKey(terrainBlock))
        {
            return null;
        }
        return itemContainers[terrainBlock];
    }

    /// <summary>
    /// Same reference lookup as GetItemContainerWithSpecialItem.
    /// </summary>
    public ItemContainer GetItemContainerOfSpecialType(object referenedObject)
    {
        foreach (KeyValuePair<TerrainBlock, ItemContainer> kvp in itemContainers)
        {
            if (kvp.Value.ItemSlot.ItemUnit.ReferencedObject == referenedObject)
            {
                return kvp.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Server equip from a build component slot. Units the new item displaces are collected before
    /// the equip overwrites the NPC's slots, and displaced ammo is unequipped. Destroy, change and
    /// spawn results are built without sending so they travel together in one
    /// NTS_CreatureEquipItem. The count is then removed from the build component and the message is
    /// sent last.
    /// </summary>
    public void EquipItemContainerWeaponServer(Npc npc, BuildComponent buildComponent, int slotIndex, byte type, int equipCount)
    {
        // These buffers are shared instance fields; in this overload the destroy and change lists
        // stay empty, because the item comes from the build component.
        itemContainersEquipToDestroy.Clear();
        itemContainersEquipToChange.Clear();
        itemContainersEquipToChangeCount.Clear();
        itemUnitsToSpawn.Clear();

        NTS_CreatureEquipItem nts = new NTS_CreatureEquipItem();

        nts.NTIdentityIDCreature = npc.NTIdentity.ID;
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        nts.Type = type;

        //BuildComponent part
        nts.IsEquipFromBuildComponent = true;
        nts.NTItendityIDBuildComponent = buildComponent.NTIdentity.ID;
        nts.SlotIndex = slotIndex;
        nts.RemoveCount = equipCount;

        ItemUnitResource itemUnit = buildComponent.BCI.BCItemSlots[slotIndex].ItemUnit;

        // Displacement rules: melee replaces the weapon; block replaces the block and any ranged
        // weapon; ranged replaces both the weapon and the block.
        if (itemUnit.Item is ItemWeaponMelee)
        {
            if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
        }
        else if (itemUnit.Item is ItemWeaponBlock)
        {
            if (!npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeaponBlock);
            }
            if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull() && npc.NpcItemUseController.ItemUnitWeapon.Item is ItemWeaponRange)
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
        }
        else if (itemUnit.Item is ItemWeaponRange)
        {
            if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
            if (!npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeaponBlock);
            }
        }

        // Type 0 always drops loaded ammo; type 1 drops it only when the new ammo item differs
        // from the loaded one, so matching ammo is not unequipped here.
        if (type == 0 || (type == 1 && npc.NpcItemUseController.AmmoUseController.GetAmmoItem() != itemUnit.Item))
        {
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.AmmoUseController.GetItemUnitAmmo());
                npc.NpcItemUseController.UnequipAmmo();
            }
        }

        // The unit count is set to the equipped amount before conversion, so both the message and
        // the equip use equipCount.
        itemUnit.Count = equipCount;
        nts.NTS_ItemUnitResource = NTS_ItemUnitResource.ConvertFrom(itemUnit);
        nts.NTS_ItemContainersDestroy = ItemCreator.DestroyItemContainerServerWithoutSend(itemContainersEquipToDestroy, nts.TimeStamp, ItemCreator.DESTROY_TYPE.NULL);
        nts.NTS_ItemContainersChange = ItemCreator.ChangeItemContainerServerWithoutSend(itemContainersEquipToChange, itemContainersEquipToChangeCount, nts.TimeStamp);
        nts.NTS_ItemContainersSpawn = ItemCreator.TrySpawnItemContainerWithoutSend(itemUnitsToSpawn, npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);

        // Type 0 equips a weapon and any other type equips ammo, mirrored by the client handler.
        if (type == 0)
        {
            npc.NpcItemUseController.EquipWeapon(itemUnit, nts.TimeStamp);
        }
        else
        {
            npc.NpcItemUseController.EquipAmmo(itemUnit, nts.TimeStamp);
        }

        //remove buildComponentItem
        buildComponent.BCI.NTRemoveItemFromOtherwhere(nts.SlotIndex, nts.RemoveCount, nts.TimeStamp);

        //if last check if spawned buildcomponent weapon/ammo was somewhere intweented as targeted and remove that
        ItemExplorationManager.RecheckItemUnitSpawn(itemUnit, npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);

        // Sent after all local changes are done, so the message carries the finished destroy,
        // change and spawn results.
        MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureEquipItemServer(nts);

        AudioKeys.Play("aui_colonist_equip", npc.transform.position);
    }

    /// <summary>
    /// Container overload: the container is destroyed when equipCount takes all of its units,
    /// otherwise changed to the remainder; displacement and ammo rules match the build component
    /// overload. Example: 5 in the container with equipCount 2 leaves 3, while equipCount 5 or more
    /// destroys it.
    /// </summary>
    public void EquipItemContainerWeaponServer(Npc npc, ItemContainer itemContainer, byte type, int equipCount)
    {
        itemContainersEquipToDestroy.Clear();
        itemContainersEquipToChange.Clear();
        itemContainersEquipToChangeCount.Clear();
        itemUnitsToSpawn.Clear();

        NTS_CreatureEquipItem nts = new NTS_CreatureEquipItem();

        nts.NTIdentityIDCreature = npc.NTIdentity.ID;
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        nts.Type = type;

        if (itemContainer.ItemSlot.ItemUnit.Count <= equipCount)
        {
            itemContainersEquipToDestroy.Add(itemContainer);
        }
        else
        {
            itemContainersEquipToChange.Add(itemContainer);
            itemContainersEquipToChangeCount.Add(itemContainer.ItemSlot.ItemUnit.Count - equipCount);
        }

        if(itemContainer.ItemSlot.ItemUnit.Item is ItemWeaponMelee)
        {
            if(!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
        }
        else if(itemContainer.ItemSlot.ItemUnit.Item is ItemWeaponBlock)
        {
            if (!npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeaponBlock);
            }
            if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull() && npc.NpcItemUseController.ItemUnitWeapon.Item is ItemWeaponRange)
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
        }
        else if (itemContainer.ItemSlot.ItemUnit.Item is ItemWeaponRange)
        {
            if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
            if (!npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeaponBlock);
            }
        }

        if (type == 0 || (type == 1 && npc.NpcItemUseController.AmmoUseController.GetAmmoItem() != itemContainer.ItemSlot.ItemUnit.Item))
        {
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.AmmoUseController.GetItemUnitAmmo());
                npc.NpcItemUseController.UnequipAmmo();
            }
        }
     

        // The equipped unit is the container's own unit with its count set to equipCount; the
        // destroy or change decision above has already read the original count.
        ItemUnitResource itemUnit = itemContainer.ItemSlot.ItemUnit;
        itemUnit.Count = equipCount;
        nts.NTS_ItemUnitResource = NTS_ItemUnitResource.ConvertFrom(itemUnit);
        nts.NTS_ItemContainersDestroy = ItemCreator.DestroyItemContainerServerWithoutSend(itemContainersEquipToDestroy, nts.TimeStamp, ItemCreator.DESTROY_TYPE.NULL);
        nts.NTS_ItemContainersChange = ItemCreator.ChangeItemContainerServerWithoutSend(itemContainersEquipToChange, itemContainersEquipToChangeCount, nts.TimeStamp);
        nts.NTS_ItemContainersSpawn = ItemCreator.TrySpawnItemContainerWithoutSend(itemUnitsToSpawn, npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);

        if (type == 0)
        {
            npc.NpcItemUseController.EquipWeapon(itemUnit, nts.TimeStamp);
        }
        else
        {
            npc.NpcItemUseController.EquipAmmo(itemUnit, nts.TimeStamp);
        }

        MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureEquipItemServer(nts);

        AudioKeys.Play("aui_colonist_equip", npc.transform.position);
    }

    /// <summary>
    /// Client replay: it applies the destroy, change and spawn lists first, then mirrors the ammo
    /// drop and the equip, then the build component removal when the equip came from one. Displaced
    /// units are not collected here, since the spawn list already carries them.
    /// </summary>
    public void EquipItemContainerClient(NTS_CreatureEquipItem nts)
    {
        ItemCreator.DestroyItemContainerClient(nts.NTS_ItemContainersDestroy);
        ItemCreator.ChangeItemContainerClient(nts.NTS_ItemContainersChange);
        ItemCreator.SpawnItemContrainersClient(ref nts.NTS_ItemContainersSpawn);

        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDCreature);
        ItemUnitResource itemUnit = NTS_ItemUnitResource.ConvertTo(nts.NTS_ItemUnitResource);

        // Same ammo rule as on the server, evaluated against this client's current ammo.
        if (nts.Type == 0 || (nts.Type == 1 && npc.NpcItemUseController.AmmoUseController.GetAmmoItem() != itemUnit.Item))
        {
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                npc.NpcItemUseController.UnequipAmmo();
            }
        }

        if (nts.Type == 0)
        {
            npc.NpcItemUseController.EquipWeapon(itemUnit, nts.TimeStamp);
        }
        else
        {
            npc.NpcItemUseController.EquipAmmo(itemUnit, nts.TimeStamp);
        }

        AudioKeys.Play("aui_colonist_equip", npc.transform.position);

        if (nts.IsEquipFromBuildComponent)
        {
            BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTItendityIDBuildComponent);

            // A build component that does not exist on this client is skipped.
            if (buildComponent != null)
            {
                //remove buildComponentItem
                buildComponent.BCI.NTRemoveItemFromOtherwhere(nts.SlotIndex, nts.RemoveCount, nts.TimeStamp);

                //if last check if spawned buildcomponent weapon/ammo was somewhere intweented as targeted and remove that
                ItemExplorationManager.RecheckItemUnitSpawn(itemUnit, npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);
            }
        }
    }

    /// <summary>
    /// Server handling of an unequip request. Types 0 and 1 remove the weapon through the melee or
    /// ranged path along with any ammo, type 2 the block, and type 3 only the ammo. An immobilized
    /// or broken-down NPC, or an empty slot, gets the invalid message, applied locally and sent.
    /// The request's spawn list is not read; the server builds its own from the units it removed.
    /// </summary>
    public void UnequipItemContainerServer(NTS_CreatureUnequipItem ntsClient)
    {
        itemUnitsToSpawn.Clear();

        Npc npc = NTIdentityManager.GetObjectAs<Npc>(ntsClient.NTIdentityIDCreature);
        if (npc == null)
        {
            return;
        }

        NTS_CreatureUnequipItem nts = new NTS_CreatureUnequipItem();
        nts.NTIdentityIDCreature = npc.NTIdentity.ID;
        nts.Type = ntsClient.Type;
        nts.TimeStamp = NTTimeManager.NTTimeGame;

        NTS_CreatureUnequipItemInvalid ntsInvalid = new NTS_CreatureUnequipItemInvalid()
        {
            NTIdentityIDCreature = nts.NTIdentityIDCreature,
            Type = ntsClient.Type
        };

        if (npc.NpcStatusController.IsImmobilized() || npc.NpcStatusController.IsInBreakDown())
        {
            UnequipItemContainerClientInvalid(ntsInvalid);
            MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemInvalidServer(ntsInvalid);
            return;
        }

        if (ntsClient.Type == 0)
        {
            // The pending flag is cleared before the emptiness check, so a rejected request also
            // frees the slot for a new one.
            npc.NpcItemUseController.SetWFSVWeapon(false);
            if (npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                UnequipItemContainerClientInvalid(ntsInvalid);
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemInvalidServer(ntsInvalid);
                return;
            }

            itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            npc.NpcItemUseController.UnEquipWeaponMelee(nts.TimeStamp);
            //also remove Ammo
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.AmmoUseController.GetItemUnitAmmo());
                npc.NpcItemUseController.UnequipAmmo();
            }
        }
        else if (ntsClient.Type == 1)
        {
            npc.NpcItemUseController.SetWFSVWeapon(false);
            if (npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                UnequipItemContainerClientInvalid(ntsInvalid);
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemInvalidServer(ntsInvalid);
                return;
            }

            itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            npc.NpcItemUseController.UnEquipWeaponRange(nts.TimeStamp);
            //also remove Ammo
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.AmmoUseController.GetItemUnitAmmo());
                npc.NpcItemUseController.UnequipAmmo();
            }
        }
        else if (ntsClient.Type == 2)
        {
            npc.NpcItemUseController.SetWFSVBlock(false);
            if (npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                UnequipItemContainerClientInvalid(ntsInvalid);
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemInvalidServer(ntsInvalid);
                return;
            }

            itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeaponBlock);
            npc.NpcItemUseController.UnEquipWeaponBlock(nts.TimeStamp);
        }
        else if (ntsClient.Type == 3)
        {
            // Ammo uses the block flag, matching the client, which sets that flag for slot 1.
            npc.NpcItemUseController.SetWFSVBlock(false);
            if (npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                UnequipItemContainerClientInvalid(ntsInvalid);
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemInvalidServer(ntsInvalid);
                return;
            }

            itemUnitsToSpawn.Add(npc.NpcItemUseController.AmmoUseController.GetItemUnitAmmo());
            npc.NpcItemUseController.UnequipAmmo();
        }

        nts.NTS_ItemContainersSpawn = ItemCreator.TrySpawnItemContainerWithoutSend(itemUnitsToSpawn, npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);

        MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemServer(nts);
    }

    /// <summary>
    /// Client replay of a successful unequip: it spawns the dropped containers, mirrors the unequip
    /// and clears the pending flag.
    /// </summary>
    public void UnequipItemContainerClient(NTS_CreatureUnequipItem nts)
    {
        ItemCreator.SpawnItemContrainersClient(ref nts.NTS_ItemContainersSpawn);

        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDCreature);

        if (nts.Type == 0)
        {
            npc.NpcItemUseController.UnEquipWeaponMelee(nts.TimeStamp);
            npc.NpcItemUseController.SetWFSVWeapon(false);
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                npc.NpcItemUseController.UnequipAmmo();
            }
        }
        else if (nts.Type == 1)
        {
            npc.NpcItemUseController.UnEquipWeaponRange(nts.TimeStamp);
            npc.NpcItemUseController.SetWFSVWeapon(false);
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                npc.NpcItemUseController.UnequipAmmo();
            }
        }
        else if (nts.Type == 2)
        {
            npc.NpcItemUseController.UnEquipWeaponBlock(nts.TimeStamp);
            npc.NpcItemUseController.SetWFSVBlock(false);
        }
        else if (nts.Type == 3)
        {
            npc.NpcItemUseController.UnequipAmmo();
            npc.NpcItemUseController.SetWFSVBlock(false);
        }
    }

    /// <summary>
    /// Clears the pending flag of the slot the request concerned (types 0 and 1 the weapon, the
    /// others the block) and logs the NPC.
    /// </summary>
    public void UnequipItemContainerClientInvalid(NTS_CreatureUnequipItemInvalid nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDCreature);

        if (nts.Type == 0 || nts.Type == 1)
        {
            npc.NpcItemUseController.SetWFSVWeapon(false);
        }
        else
        {
            npc.NpcItemUseController.SetWFSVBlock(false);
        }
        Log.Writeln("Weapon Drop Action Invalid " + npc.ToString());
    }

    /// <summary>
    /// Client request to drop what an NPC holds, only for an NPC whose NTIdentity is main owner and
    /// not while it is immobilized or in breakdown. The pending flag is set before sending, so
    /// repeated requests return early until an answer clears it. Slot 0 sends type 0 or 1 depending
    /// on the weapon kind, while slot 1 can send both type 2 and type 3.
    /// </summary>
    public void NTSendDropItemWeaponClient(Npc npc, int slotIndex)
    {
        if (!npc.NTIdentity.IsMainOwner())
        {
            return;
        }

        if (npc.NpcStatusController.IsImmobilized() || npc.NpcStatusController.IsInBreakDown())
        {
            return;
        }

        if (slotIndex == 0)
        {
            if (npc.NpcItemUseController.IsWFSVWeapon() || npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                return;
            }
            npc.NpcItemUseController.SetWFSVWeapon(true);
            if (npc.NpcItemUseController.ItemUnitWeapon.Item is ItemWeaponMelee)
            {
                // The spawn list is sent empty; the server builds it.
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemClient(new NTS_CreatureUnequipItem() { NTIdentityIDCreature = npc.NTIdentity.ID, Type = 0, NTS_ItemContainersSpawn = new NTS_ItemContainersSpawn() { NTS_ItemContainer = new NTS_ItemContainer[0] } });
            }

            if (npc.NpcItemUseController.ItemUnitWeapon.Item is ItemWeaponRange)
            {
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemClient(new NTS_CreatureUnequipItem() { NTIdentityIDCreature = npc.NTIdentity.ID, Type = 1, NTS_ItemContainersSpawn = new NTS_ItemContainersSpawn() { NTS_ItemContainer = new NTS_ItemContainer[0] } });
            }
        }

        else if (slotIndex == 1)
        {
            if (npc.NpcItemUseController.IsWFSVBlock() || (npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull() && npc.NpcItemUseController.AmmoUseController.IsNull()))
            {
                return;
            }
            npc.NpcItemUseController.SetWFSVBlock(true);
            if (!npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemClient(new NTS_CreatureUnequipItem() { NTIdentityIDCreature = npc.NTIdentity.ID, Type = 2, NTS_ItemContainersSpawn = new NTS_ItemContainersSpawn() { NTS_ItemContainer = new NTS_ItemContainer[0] } });
            }

            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                MainManager.NetworkMainManager.NetworkNpcManager.SendCreatureUnequipItemClient(new NTS_CreatureUnequipItem() { NTIdentityIDCreature = npc.NTIdentity.ID, Type = 3, NTS_ItemContainersSpawn = new NTS_ItemContainersSpawn() { NTS_ItemContainer = new NTS_ItemContainer[0] } });
            }
        }
    }

    /// <summary>
    /// Server drops for a dead creature: the creature itself as a one-count unit referencing it,
    /// and for an Npc its weapon, block and non-empty ammo, plus currency when isDropCurrency is
    /// set and the amount is nonzero. For an Animal, AIIF.TryCreateItemsAfterDie adds items only
    /// when isDropCurrency is set. The spawn message is built and returned, not sent here.
    /// </summary>
    public NTS_ItemContainersSpawn CreateItemContainersDeadCreature(Creature creature, TerrainBlock terrainBlock, int ownerID, bool isDropCurrency)
    {
        //CALLED FROM CREATURE STACK Server
        itemUnitsToSpawn.Clear();

        itemUnitsToSpawn.Add(ItemUnitResource.NewItemUnitResource(creature.ItemCreature, 1, creature));

        if (creature is Npc)
        {
            Npc npc = (Npc)creature;
            if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
            if (!npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeaponBlock);
            }
            if (!npc.NpcItemUseController.AmmoUseController.IsNull())
            {
                ItemUnitResource itemUnitAmmo = npc.NpcItemUseController.AmmoUseController.GetItemUnitAmmo();
                if (!itemUnitAmmo.IsNullOrZero())
                {
                    itemUnitsToSpawn.Add(itemUnitAmmo);
                }
            }
            int currency = npc.NpcTradeController.GetCurrencyDroppedWhenKilled();
            if (isDropCurrency && currency != 0)
            {
                itemUnitsToSpawn.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemCurrency(), currency));
            }
        }
        else if (creature is Animal && isDropCurrency)
        {
            AIIF.TryCreateItemsAfterDie(creature, itemUnitsToSpawn);
        }

        // The creature's static-position block is removed around the spawn and added back
        // afterwards, so the spawn runs without that block in place.
        CreatureStaticPositionController csp = Creature.TryGetStaticPositionControllerOfCreature(creature);
        if (csp != null)
        {
            csp.RemoveCSPBlock();
        }

        NTS_ItemContainersSpawn nts = ItemCreator.TrySpawnItemContainerWithoutSend(itemUnitsToSpawn, terrainBlock, ownerID);

        if (csp != null)
        {
            csp.AddCSPBlock();
        }

        return nts;
    }

    /// <summary>
    /// Only currency for an Npc, or AIIF items for an Animal; no body and no equipment.
    /// </summary>
    public NTS_ItemContainersSpawn CreateItemContainersDeadCreatureCurrencyOnly(Creature creature, TerrainBlock terrainBlock, int ownerID)
    {
        //CALLED FROM CREATURE STACK Server
        itemUnitsToSpawn.Clear();

        if (creature is Npc)
        {
            Npc npc = (Npc)creature;

            int currency = npc.NpcTradeController.GetCurrencyDroppedWhenKilled();
            if (currency != 0)
            {
                itemUnitsToSpawn.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemCurrency(), currency));
            }
        }
        else if (creature is Animal)
        {
            AIIF.TryCreateItemsAfterDie(creature, itemUnitsToSpawn);
        }
        NTS_ItemContainersSpawn nts = ItemCreator.TrySpawnItemContainerWithoutSend(itemUnitsToSpawn, terrainBlock, ownerID);

        return nts;
    }

    /// <summary>
    /// Bed variant: the body plus weapon and block, but no ammo and no currency; it spawns through
    /// TrySpawnItemUnitServer instead of returning a message.
    /// </summary>
    public void CreateItemContainersImmobilzedFromBedCreature(Creature creature, TerrainBlock terrainBlock, int ownerID)
    {
        //CREATED NOT FROM CREATURE STACK 
        itemUnitsToSpawn.Clear();

        itemUnitsToSpawn.Add(ItemUnitResource.NewItemUnitResource(creature.ItemCreature, 1, creature));

        if (creature is Npc)
        {
            Npc npc = (Npc)creature;
            if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeapon);
            }
            if (!npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
            {
                itemUnitsToSpawn.Add(npc.NpcItemUseController.ItemUnitWeaponBlock);
            }
        }

        ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawn, terrainBlock, ownerID);
    }


    /// <summary>
    /// True when the owner's item zones hold at least count of the item in total.
    /// </summary>
    public static bool IsZoneRemoveValid(ItemResource item, int count, int aiPlayerID)
    {
        return TerrainZoneItems.GetCountOfItemValuesTotal(item, aiPlayerID) >= count;
    }

    /// <summary>
    /// Returns the shared static list on success and null when the zones cannot supply count.
    /// </summary>
    public static List<ItemContainer> GetItemContainersZoneRemove(ItemResource item, int count, int aiPlayerID)
    {
        itemContainersZoneRemove.Clear();

        bool isValid = GetItemContainersZoneRemove(itemContainersZoneRemove, item, count, aiPlayerID);
        if (isValid)
        {
            return itemContainersZoneRemove;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Collects containers of the item in the owner's item zones, sorts unlocked before locked
    /// (false orders before true), and adds them until their counts reach count. Example: needing 7
    /// with unlocked 3 and 5 and a locked 4 takes 3 and 5, total 8, and returns true. On false the
    /// output list keeps the partial selection.
    /// </summary>
    public static bool GetItemContainersZoneRemove(List<ItemContainer> itemContainersZoneRemove, ItemResource item, int count, int aiPlayerID)
    {
        itemContainersZoneRemoveList.Clear();

        foreach (TerrainZoneItems terrainZoneItems in MainManager.TerrainZoneManager.TerrainZonesItems)
        {
            if (terrainZoneItems.NTIdentity.OwnerID != aiPlayerID)
            {
                continue;
            }

            foreach (KeyValuePair<TerrainBlock, TerrainZoneSlot> kvp in terrainZoneItems.TerrainBlockZoneAreaDict)
            {
                TerrainZoneItemSlot terrainZoneItemSlot = kvp.Value as TerrainZoneItemSlot;

                if (terrainZoneItemSlot.ItemContainer != null && terrainZoneItemSlot.ItemContainer.ItemSlot.ItemUnit.Item == item)
                {
                    itemContainersZoneRemoveList.Add(terrainZoneItemSlot.ItemContainer);
                }
            }
        }

        // List.Sort is not stable, so the order among containers with the same lock state is not
        // preserved.
        itemContainersZoneRemoveList.Sort(delegate (ItemContainer x, ItemContainer y)
        {
            return x.IsLocked().CompareTo(y.IsLocked());
        });

        int addCount = 0;
        foreach (ItemContainer itemContainer in itemContainersZoneRemoveList)
        {
            itemContainersZoneRemove.Add(itemContainer);
            addCount += itemContainer.ItemSlot.ItemUnit.Count;
            if (addCount >= count)
            {
                return true;   //valid
            }
        }

        return false; //invalid
    }

    /// <summary>
    /// True while an overtake request for this container is waiting for the server's answer.
    /// </summary>
    public static bool IsItemContainerOverTakeWFSV(ItemContainer itemContainer)
    {
        return itemContainer != null && ItemsWFSVOverTake.Contains(itemContainer.NTIdentity.ID);
    }


    /// <summary>
    /// Client request to take over a container for the main owner; it is skipped if AIPlayerManager
    /// does not allow it or a request is already pending. The ID is recorded before sending and
    /// removed when the answer arrives.
    /// </summary>
    public static void TrySendOverTakeItemContainerClient(ItemContainer itemContainer)
    {
        if (itemContainer == null || !AIPlayerManager.IsItemOvertakeAllowed(NTSettings.MAIN_OWNER_ID, itemContainer.NTIdentity.OwnerID) || ItemsWFSVOverTake.Contains(itemContainer.NTIdentity.ID))
        {
            return;
        }

        ItemsWFSVOverTake.Add(itemContainer.NTIdentity.ID);
        NTS_ItemContainerOverTake nts = new NTS_ItemContainerOverTake()
        {
            NTIdentidyItemContainer = itemContainer.NTIdentity.ID,
            OwnerID = NTSettings.MAIN_OWNER_ID,
        };

        NetworkItemManager.SendItemContainerOvertakeClient(nts);
    }

    /// <summary>
    /// Server check: the container must exist (reason 1), overtake must be allowed (reason 2) and
    /// the container must not be locked (reason 3). A valid request is applied locally and the same
    /// message is sent back with IsValid true.
    /// </summary>
    public static void NTTryOverTakeItemContainerServer(NTS_ItemContainerOverTake nts)
    {

        // IsValid starts true; SendInvalidServer flips it and fills TypeInvalid.
        nts.IsValid = true;

        ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyItemContainer);
        if (itemContainer == null)
        {
            SendInvalidServer(nts, 1);
            return;
        }

        if (!(AIPlayerManager.IsItemOvertakeAllowed(nts.OwnerID, itemContainer.NTIdentity.OwnerID)))
        {
            SendInvalidServer(nts, 2);
            return;
        }

        if (itemContainer.IsLocked())
        {
            SendInvalidServer(nts, 3);
            return;
        }

        NTTryOverTakeItemContainer(nts);

        NetworkItemManager.SendItemContainerOvertakeServer(nts);
    }

    /// <summary>
    /// Applies the invalid handling locally, then sends the reason code to clients.
    /// </summary>
    private static void SendInvalidServer(NTS_ItemContainerOverTake nts, byte typeInvalid)
    {
        nts.IsValid = false;
        nts.TypeInvalid = typeInvalid;

        NTTryOverTakeInvalidAction(nts);

        NetworkItemManager.SendItemContainerOvertakeServer(nts);
    }

    /// <summary>
    /// Client answer: the pending ID is removed in both cases, then either the overtake is applied
    /// or the invalid action runs.
    /// </summary>
    public static void NTTryOverTakeItemContainerClient(NTS_ItemContainerOverTake nts)
    {

        ItemsWFSVOverTake.Remove(nts.NTIdentidyItemContainer);

        if (!nts.IsValid)
        {
            NTTryOverTakeInvalidAction(nts);
            return;
        }

        NTTryOverTakeItemContainer(nts);
    }

    /// <summary>
    /// Shared by server and client: resets the owner, sets and redraws the icon panel's owner,
    /// refreshes the item info menu, and lets exploration and player controllers recheck the
    /// container and its referenced object.
    /// </summary>
    public static void NTTryOverTakeItemContainer(NTS_ItemContainerOverTake nts)
    {
        ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyItemContainer);

        itemContainer.NTIdentity.ResetOwnerID(nts.OwnerID);

        itemContainer.ItemSlot.UIIconItemCountPanelScript.OwnerID = nts.OwnerID;

        itemContainer.ItemSlot.UIIconItemCountPanelScript.ReInit();

        MainManager.UIManager.UIMainActionMenusPanelScript.UIItemInfoMenuPanelScript.TryReInitFromItemContainer(itemContainer);

        ItemExplorationManager.RecheckItemContainerSpawn(itemContainer);
        PlayerNpcController.TryReInitExistingCreatureS(itemContainer.ItemSlot.ItemUnit.ReferencedObject);
        PlayerNpcController.TryReInitExistingItemContainerS(itemContainer);
    }

    /// <summary>
    /// Refreshes the info menu and logs the reason code: 1 missing, 2 wrong owner, 3 locked.
    /// </summary>
    private static void NTTryOverTakeInvalidAction(NTS_ItemContainerOverTake nts)
    {
        ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyItemContainer);

        MainManager.UIManager.UIMainActionMenusPanelScript.UIItemInfoMenuPanelScript.TryReInitFromItemContainer(itemContainer);
        if (nts.TypeInvalid == 1)
        {
            Log.Writeln(Log.NTERR, "Overtake invalid (not existing) : " + nts.NTIdentidyItemContainer + " | " + nts.OwnerID);
        }
        if (nts.TypeInvalid == 2)
        {
            Log.Writeln(Log.NTERR, "Overtake invalid (wrong owner) : " + nts.NTIdentidyItemContainer + " | " + nts.OwnerID);
        }

        if (nts.TypeInvalid == 3)
        {
            Log.Writeln(Log.NTERR, "Overtake invalid (is locked) : " + nts.NTIdentidyItemContainer + " | " + nts.OwnerID);
        }
    }

    public enum DECAY_PLACE_TYPE
    { 
        NULL,
        ITEMZONE,
        ROOM,
        TEMPERATURE,
        ALWAYS,
        NEVER

    }

    public enum DECAY_ROT_TYPE
    { 
        ROT,
        DECOMPOSE,
        SPOIL,
        DECAY,
        SKELETON
    }

    public enum DECAY_STATUS
    {
        OK,
        ROTTING
    }

    /// <summary>
    /// Ordinal, case-sensitive match of four keys; any other key, "never" included, yields NULL, so
    /// NEVER is not produced here.
    /// </summary>
    public static DECAY_PLACE_TYPE GetDecayPlaceType(string key)
    {
        if(key == "itemzone")
        {
            return DECAY_PLACE_TYPE.ITEMZONE; 
        }
        if (key == "always")
        {
            return DECAY_PLACE_TYPE.ALWAYS;
        }
        if (key == "room")
        {
            return DECAY_PLACE_TYPE.ROOM;
        }
        if (key == "temperature")
        {
            return DECAY_PLACE_TYPE.TEMPERATURE;
        }
        return DECAY_PLACE_TYPE.NULL;
    }

    /// <summary>
    /// Unknown keys fall back to ROT, so a misspelt key reads as ROT.
    /// </summary>
    public static DECAY_ROT_TYPE GetDecayRotType(string key)
    {
        if(key == "rot")
        {
            return DECAY_ROT_TYPE.ROT;
        }
        if (key == "decompose")
        {
            return DECAY_ROT_TYPE.DECOMPOSE;
        }
        if (key == "spoil")
        {
            return DECAY_ROT_TYPE.SPOIL;
        }
        if (key == "decay")
        {
            return DECAY_ROT_TYPE.DECAY;
        }
        if (key == "skeleton")
        {
            return DECAY_ROT_TYPE.SKELETON;
        }
        return DECAY_ROT_TYPE.ROT;
    }

    /// <summary>
    /// Orders by SEARCH_IsPriority first, then by SEARCH_MinDist ascending within each group.
    /// Example: a priority item at 50 sorts before a non-priority one at 4, and of two non-priority
    /// items the one at 4 comes first.
    /// </summary>
    public class ItemComparer : IComparer<Item>
    {
        public int Compare(Item i0, Item i1)
        {
            if (i0.SEARCH_IsPriority && i1.SEARCH_IsPriority)
            {
                return i0.SEARCH_MinDist.CompareTo(i1.SEARCH_MinDist);
            }
            else if (i0.SEARCH_IsPriority)
            {
                return -1;
            }
            else if(i1.SEARCH_IsPriority)
            {
                return 1;
            }
            else
            {
                return i0.SEARCH_MinDist.CompareTo(i1.SEARCH_MinDist);
            }
        }
    }


}
