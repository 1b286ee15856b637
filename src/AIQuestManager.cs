using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the quest kinds read from the quest file (AIQuestInfo, by key) and turns the string keys
/// of the file into the quest enums. The enum member names are the keys: a key is parsed upper
/// case, an unknown or empty key gives the NULL member.
/// </summary>
public static class AIQuestManager
{
    /// <summary>
    /// What a quest asks for; each has its own section in AIQuestInfo.
    /// </summary>
    public enum QUEST_TYPE
    {
        NULL,
        ITEM,
        QUEST_ITEM_NEST,
        GIVE_CREATURE_CORPSE,
        TRIGGER_EVENT,
        TERRAIN_JOB
    }

    /// <summary>
    /// What a quest pays: currency (AIQuestInfo.CurrencyCount), items (AIQuestInfoRewardItems) or
    /// both.
    /// </summary>
    public enum REWARD_TYPE
    {
        NULL,
        CURRENCY,
        ITEMS,
        CURRENCY_AND_ITEMS
    }

    /// <summary>
    /// Why a quest ended without success.
    /// </summary>
    public enum QUEST_FAIL_REASON
    {
        NULL,
        TIMEOUT,
        EVENT_OVER,
        GIVER_DEAD,
        CANCELED
    }

    private static Dictionary<string, AIQuestInfo> aiQuestInfos = new Dictionary<string, AIQuestInfo>();

    /// <summary>
    /// A later quest with the same key replaces the earlier one.
    /// </summary>
    public static void LoadFromItemLoader(AIQuestInfo aiQuestInfo)
    {
        aiQuestInfos[aiQuestInfo.KeyThis] = aiQuestInfo;
    }

    /// <summary>
    /// Null when no quest has the key.
    /// </summary>
    public static AIQuestInfo GetAIQuestInfo(string key)
    {
        AIQuestInfo aiQuestInfo;
        if (string.IsNullOrEmpty(key) || !aiQuestInfos.TryGetValue(key, out aiQuestInfo))
        {
            return null;
        }
        return aiQuestInfo;
    }

    public static QUEST_TYPE GetQuestTypeOfKey(string key)
    {
        return ParseKey(key, QUEST_TYPE.NULL);
    }

    public static REWARD_TYPE GetRewardTypeOfKey(string key)
    {
        return ParseKey(key, REWARD_TYPE.NULL);
    }

    private static T ParseKey<T>(string key, T fallback) where T : struct
    {
        if (string.IsNullOrEmpty(key))
        {
            return fallback;
        }

        T value;
        if (Enum.TryParse<T>(key.ToUpper(), out value) && Enum.IsDefined(typeof(T), value))
        {
            return value;
        }
        return fallback;
    }

    public static List<AIQuestController> AIQuestControllers = new List<AIQuestController>();

    public static List<AIQuestItemIconLink> AIQuestItemIconLinks = new List<AIQuestItemIconLink>();

    private static int aiQuestControllerIDNext;

    private static int aiQuestItemIconLinkIDNext;

    /// <summary>
    /// An npc offers the quest to the player; the seed makes every peer draw the same quest.
    /// </summary>
    public static AIQuestController CreateAIQuestController(AIQuestInfo aiQuestInfo, AINpcGroupQuestOverrideValues overrideValues, Npc npcGiver, int seed, int aiPlayerIDTarget)
    {
        if (aiQuestInfo == null || npcGiver == null)
        {
            return null;
        }

        AIQuestController aiQuestController = new AIQuestController();
        aiQuestController.Init(aiQuestControllerIDNext++, aiQuestInfo, overrideValues, npcGiver, seed, aiPlayerIDTarget);
        AIQuestControllers.Add(aiQuestController);
        return aiQuestController;
    }

    /// <summary>
    /// The players took the quest (its event started): the offer leaves its giver, and the giver's
    /// group stays at least as long as the quest.
    /// </summary>
    public static void AcceptQuest(AIQuestController aiQuestController, List<int> ownerIDs, long timeStamp)
    {
        foreach (int ownerID in ownerIDs)
        {
            aiQuestController.Accept(ownerID, timeStamp);
        }
        aiQuestController.NpcGiver.NpcQuestController.RemoveNpcQuestOption(aiQuestController.ID);
        AICF.AICF_TryChangeAIControllerTimeFromQuestAccept(aiQuestController.NpcGiver, timeStamp, (long)(aiQuestController.GetTime() * 1000f));
    }

    /// <summary>
    /// Server: once the main taker's stockpiles hold what an item quest asks for, it leaves them and
    /// the reward (currency and/or items) comes to the taker's stockpiles nearest the giver (what
    /// finds no room there lies at the giver's feet), as a trade pays.
    /// </summary>
    public static bool TryCompleteItemQuestServer(AIQuestController aiQuestController)
    {
        int ownerID = aiQuestController.GetMainQuestTaker();
        List<ItemContainerDestroyStruct> itemContainerDestroyStructs = new List<ItemContainerDestroyStruct>();
        foreach (KeyValuePair<int, int> taskItem in aiQuestController.TaskItems)
        {
            ItemContainerDestroyStruct icDestroy = new ItemContainerDestroyStruct { RemoveCount = taskItem.Value };
            if (!ItemContainerManager.GetItemContainersZoneRemove(icDestroy.ItemContainers, ItemDataBase.GetItemByID<ItemResource>(taskItem.Key), taskItem.Value, ownerID))
            {
                return false;
            }
            itemContainerDestroyStructs.Add(icDestroy);
        }

        AIQuestInfo aiQuestInfo = aiQuestController.AIQuestInfo;
        List<ItemUnitResource> itemUnitsToSpawn = new List<ItemUnitResource>();
        if (aiQuestInfo.RewardType == REWARD_TYPE.CURRENCY || aiQuestInfo.RewardType == REWARD_TYPE.CURRENCY_AND_ITEMS)
        {
            itemUnitsToSpawn.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemCurrency(), aiQuestController.RewardCurrency));
        }
        if (aiQuestInfo.RewardType == REWARD_TYPE.ITEMS || aiQuestInfo.RewardType == REWARD_TYPE.CURRENCY_AND_ITEMS)
        {
            foreach (KeyValuePair<int, int> rewardItem in aiQuestController.RewardItems)
            {
                itemUnitsToSpawn.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(rewardItem.Key), rewardItem.Value));
            }
        }

        List<ItemContainerSpawnStruct> itemContainerSpawnStructs = new List<ItemContainerSpawnStruct>();
        ItemCreator.TrySpawnItemContainersTradeZones(itemContainerSpawnStructs, itemUnitsToSpawn, aiQuestController.NpcGiver.transform.position, float.MaxValue, ownerID);
        if (itemContainerDestroyStructs.Count != 0) { ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructs); }
        if (itemContainerSpawnStructs.Count != 0) { ItemCreator.TrySpawnItemUnitServerList(itemContainerSpawnStructs, ownerID); }
        if (itemUnitsToSpawn.Count != 0) { ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawn, aiQuestController.NpcGiver.NpcMoveController.GetCurrentTerrainBlock(), ownerID); }
        return true;
    }

    /// <summary>
    /// Null when no quest has the ID.
    /// </summary>
    public static AIQuestController GetAIQuestController(int id)
    {
        foreach (AIQuestController aiQuestController in AIQuestControllers)
        {
            if (aiQuestController.ID == id)
            {
                return aiQuestController;
            }
        }
        return null;
    }

    /// <summary>
    /// How many quests are offered or taken right now.
    /// </summary>
    public static int GetActiveAIQuestControllers()
    {
        int count = 0;
        foreach (AIQuestController aiQuestController in AIQuestControllers)
        {
            if (aiQuestController.IsActive())
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The group left or its event ended: every quest one of its npcs gives fails at once.
    /// </summary>
    public static void RemoveAllQuestOfAIControllerInstant(AIControllerBase aiController, QUEST_FAIL_REASON failReason, long timeStamp)
    {
        foreach (AIQuestController aiQuestController in AIQuestControllers)
        {
            if (aiQuestController.NpcGiver != null && aiQuestController.NpcGiver.AIController == aiController)
            {
                aiQuestController.Fail(failReason);
            }
        }
        RemoveOverQuests();
    }

    /// <summary>
    /// A creature died or was removed: the quests it gives fail.
    /// </summary>
    public static void TryMakeCreatureDestroyAction(Creature creature)
    {
        if (creature == null)
        {
            return;
        }

        foreach (AIQuestController aiQuestController in AIQuestControllers)
        {
            if (aiQuestController.NpcGiver == creature)
            {
                aiQuestController.Fail(QUEST_FAIL_REASON.GIVER_DEAD);
            }
        }
        RemoveOverQuests();
    }

    public static void UpdateServer()
    {
        foreach (AIQuestController aiQuestController in AIQuestControllers)
        {
            aiQuestController.UpdateServer();
        }
        RemoveOverQuests();
    }

    /// <summary>
    /// Over quests leave the list, and so do the links of their items.
    /// </summary>
    private static void RemoveOverQuests()
    {
        AIQuestItemIconLinks.RemoveAll(x => x.AIQuestController == null || x.AIQuestController.IsOver());
        AIQuestControllers.RemoveAll(x => x.IsOver());
    }

    // ---------------------------------------------------------------- quest items

    /// <summary>
    /// A new link of a quest item of the quest; its ID goes into the item's status.
    /// </summary>
    public static AIQuestItemIconLink CreateAIQuestItemIconLink(AIQuestController aiQuestController, int itemID)
    {
        AIQuestItemIconLink link = new AIQuestItemIconLink
        {
            ID = aiQuestItemIconLinkIDNext++,
            AIQuestController = aiQuestController,
            ItemID = itemID
        };
        AIQuestItemIconLinks.Add(link);
        return link;
    }

    public static AIQuestItemIconLink GetAIQuestItemIconLinkByID(int id)
    {
        foreach (AIQuestItemIconLink link in AIQuestItemIconLinks)
        {
            if (link.ID == id)
            {
                return link;
            }
        }
        return null;
    }

    /// <summary>
    /// A quest item came into a container (null: it left its container): its link follows it.
    /// Items that are no quest items are left alone.
    /// </summary>
    public static void TryReassignAIQuestItemIconLink(ItemUnitResource itemUnit, ItemContainer itemContainer)
    {
        if (!ItemFunctions.IsItemUnitAIQuestItem(itemUnit))
        {
            return;
        }

        AIQuestItemIconLink link = GetAIQuestItemIconLinkByID(itemUnit.Status.RelatedControllerTypeID);
        if (link != null)
        {
            link.ItemContainer = itemContainer;
        }
    }

    public static void DestroyAll()
    {
        AIQuestControllers.Clear();
        AIQuestItemIconLinks.Clear();
        aiQuestControllerIDNext = 0;
        aiQuestItemIconLinkIDNext = 0;
    }
}
