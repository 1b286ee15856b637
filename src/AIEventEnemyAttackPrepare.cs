/*
 * Counts down to an NPC attack and then hands over to the real attack event. AfterInit binds the
 * AIControllerNpcAttack and sets the minimum timer from a duration in seconds. Each update either
 * ends early on the controller's failed flag, waits, or spawns the attack event and relinks the
 * end-event entry to it. The spawn happens inside the removal check itself, so every caller of
 * that check can trigger it.
 */
using UnityEngine;

public class AIEventEnemyAttackPrepare : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public AIControllerNpcAttack AIController;

    private Creature creatureLastFound;

    public AIEventEnemyAttackPrepare()
    {

    }

    public void Load(SaveAIEventEnemyAttackPrepare save)
    {
        this.AIController = AINpcManager.GetAIControllerAs<AIControllerNpcAttack>(save.SaveAIControllerID);

        LoadBase(save);
    }

    public SaveAIEventEnemyAttackPrepare Save()
    {
        SaveAIEventEnemyAttackPrepare save = new SaveAIEventEnemyAttackPrepare();

        save.SaveAIControllerID = AIController.ID;

        SaveBase(save);

        return save;
    }

    public void AfterInit(int aiControllerID, float time, long timeStamp)
    {
        this.AIController = AINpcManager.GetAIControllerAs<AIControllerNpcAttack>(aiControllerID);
        // The duration is converted from seconds to milliseconds: 2.5 becomes 2500, and the
        // fractional milliseconds are truncated by the cast.
        NTTimerMinTime.ReInit(timeStamp, (long)(time * 1000));
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        // A failed controller event ends this stage with SUCCESSES_WA and no attack is spawned.
        bool flag = AIController.IsEventOverFailed;
        if (flag)
        {
            return REMOVE_REASON.SUCCESSES_WA;
        }

        bool flag2 = AIController.IsEventTriggered;
        // The event waits while the timer runs, unless the controller reports it was triggered,
        // which skips the remaining wait.
        if (!NTTimerMinTime.IsFinished() && !flag2)
        {
            return REMOVE_REASON.NULL;
        }

        // Reaching this point spawns the follow-up event and moves this EventID's end-event link
        // to the new ID before reporting FINISHED.
        int num = AIEventManager.SpawnAIEventEnemyAttack(this);
        AIEndEventManager.TryRelinkEventServer(EventID, num);

        return REMOVE_REASON.FINISHED;
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        COMMAND_TYPE COMMANDTYPE = (COMMAND_TYPE)type;
        if (COMMANDTYPE == COMMAND_TYPE.NULL || COMMANDTYPE == COMMAND_TYPE.OKAY)
        {
            Close();

            return false;
        }

        return false;
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        // This check can spawn the attack, so an incoming action may be what starts it.
        if (UpdateAIEventAndCheckDestroy() != REMOVE_REASON.NULL)
        {
            return;
        }

        base.MakeOwnerTypeActionServer(ownerID, type);
    }

    public override bool IsUISlotRemovedStart()
    {
        return !IsAffectedByMainPlayer();
    }

    public override string TimeLeft()
    {
        return NTTimeManager.ConvertToCoolMappedValue(NTTimerMinTime.GetTimeLeftFloat());
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        // The finder searches the attacking group's NPCs, and the last pick is handed back by
        // reference.
        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Npc>(AIController.Npcs, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);
        return this.creatureLastFound != null;
    }
}
