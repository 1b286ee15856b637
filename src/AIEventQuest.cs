using System.Collections.Generic;

/// <summary>
/// An event of a quest (AIQuestControllerID): the quest itself while it runs (QUEST), or the
/// animals of a quest nest attacking the player who came for its items (QUEST_ITEM_NEST_ATTACK,
/// with the animals' controller). The nest attack ends when none of its animals lives; the quest
/// event lasts its time.
/// </summary>
public class AIEventQuest : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public enum TYPE
    {
        QUEST,
        QUEST_ITEM_NEST_ATTACK
    }

    public TYPE Type;

    public int AIQuestControllerID = -1;

    public AIControllerAnimalQuest AIController;

    public AIQuestController AIQuestController;

    private Creature creatureLastFound;

    public AIEventQuest()
    {

    }

    /// <summary>
    /// aiControllerID is -1 for a quest without animals. time is in seconds.
    /// </summary>
    public void AfterInit(TYPE type, int aiQuestControllerID, int aiControllerID, float time, long timeStamp)
    {
        this.Type = type;
        this.AIQuestControllerID = aiQuestControllerID;
        this.AIController = aiControllerID < 0 ? null : AIAnimalManager.GetAIControllerAs<AIControllerAnimalQuest>(aiControllerID);
        this.AIQuestController = AIQuestManager.GetAIQuestController(aiQuestControllerID);
        NTTimerMinTime.ReInit(timeStamp, (long)(time * 1000f));
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        Close();
        return false;
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (Type == TYPE.QUEST_ITEM_NEST_ATTACK)
        {
            if (AIController == null || !HasLivingCreature(AIController.Creatures))
            {
                return REMOVE_REASON.SUCCESSES_WA;
            }
            return REMOVE_REASON.NULL;
        }

        // A taken quest's event ends with the quest: completed, timed out or failed.
        if (Type == TYPE.QUEST && AIQuestController != null)
        {
            if (AIQuestController.State == AIQuestController.STATE.COMPLETED)
            {
                return REMOVE_REASON.SUCCESSES_WA;
            }
            if (AIQuestController.State == AIQuestController.STATE.FAILED)
            {
                return AIQuestController.FailReason == AIQuestManager.QUEST_FAIL_REASON.TIMEOUT ? REMOVE_REASON.TIMEOUT_WA : REMOVE_REASON.FAILED_WA;
            }
            return REMOVE_REASON.NULL;
        }

        return base.UpdateAIEventAndCheckDestroy();
    }

    private static bool HasLivingCreature(List<Creature> creatures)
    {
        Creature creature = null;
        return AIEventManager.FindRightCreatureAttack<Creature>(creatures, ref creature) != null;
    }

    /// <summary>
    /// A taken quest's event is named after the quest.
    /// </summary>
    public override string GetName()
    {
        if (AIQuestController == null)
        {
            return base.GetName();
        }

        return base.GetName() + " - " + LanguageManager.GetEntry(AIQuestController.AIQuestInfo.TitleKey);
    }

    public override bool IsUISlotRemovedStart()
    {
        return !IsAffectedByMainPlayer();
    }

    public override bool IsGoToLocationVisible()
    {
        return AIController != null;
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Creature>(AIController.Creatures, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);

        return creatureLastFound != null;
    }
}
