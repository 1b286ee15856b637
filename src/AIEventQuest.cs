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

        return base.UpdateAIEventAndCheckDestroy();
    }

    private static bool HasLivingCreature(List<Creature> creatures)
    {
        Creature creature = null;
        return AIEventManager.FindRightCreatureAttack<Creature>(creatures, ref creature) != null;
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
