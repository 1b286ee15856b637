using System.Collections.Generic;

/// <summary>
/// AI item functions.
/// </summary>
public static class AIIF
{
    /// <summary>
    /// An animal died: when it is of the kind that guards the nest of a taken quest (of the player
    /// the quest was given to), it drops the quest's items, linked to the quest, once per quest.
    /// </summary>
    public static void TryCreateItemsAfterDie(Creature creature, List<ItemUnitResource> itemUnitsToSpawn)
    {
        if (creature == null || creature.ItemCreature == null)
        {
            return;
        }

        int itemCreatureID = creature.ItemCreature.PSIItem.ID;
        foreach (AIQuestController aiQuestController in AIQuestManager.AIQuestControllers)
        {
            if (aiQuestController.State != AIQuestController.STATE.ACCEPTED || aiQuestController.IsQuestItemsDropped)
            {
                continue;
            }

            AIQuestInfo aiQuestInfo = aiQuestController.AIQuestInfo;
            if (aiQuestInfo.QuestType != AIQuestManager.QUEST_TYPE.QUEST_ITEM_NEST)
            {
                continue;
            }

            AIQuestInfoTypeQuestItemNest nest = aiQuestInfo.AIQuestInfoTypeQuestItemNest;
            if (nest.ItemCreatureID != itemCreatureID && !nest.ItemCreatureIDsSpawn.Contains(itemCreatureID))
            {
                continue;
            }

            ItemResource itemQuest = ItemDataBase.GetItemByID<ItemResource>(nest.QuestItemID);
            if (itemQuest == null || nest.QuestItemCount <= 0)
            {
                continue;
            }

            AIQuestItemIconLink link = AIQuestManager.CreateAIQuestItemIconLink(aiQuestController, nest.QuestItemID);
            ItemUnitResource itemUnit = ItemUnitResource.NewItemUnitResource(itemQuest, nest.QuestItemCount);
            ItemFunctions.LinkReleationType(ref itemUnit, ItemFunctions.ITEM_RELATEDCONTROLLER_TYPE.AIQUEST_ITEM, link);
            itemUnitsToSpawn.Add(itemUnit);

            aiQuestController.IsQuestItemsDropped = true;
        }
    }
}
