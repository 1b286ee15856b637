/// <summary>
/// A raid under way (AIControllerNpcAttack), spawned when its preparation (AIEventEnemyAttackPrepare)
/// ended. A raid that collapsed is a success for the players; raiders that destroyed enough and
/// left, or ran out of time, end it as failed.
/// </summary>
public class AIEventEnemyAttack : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public AIControllerNpcAttack AIController;

    private Creature creatureLastFound;

    public AIEventEnemyAttack()
    {

    }

    /// <summary>
    /// The raid starts with the event. time is in seconds; the timer takes milliseconds.
    /// </summary>
    public void AfterInit(int aiControllerID, float time, long timeStamp)
    {
        this.AIController = AINpcManager.GetAIControllerAs<AIControllerNpcAttack>(aiControllerID);
        NTTimerMinTime.ReInit(timeStamp, (long)(time * 1000f));

        if (this.AIController != null && NTSettings.IsServer())
        {
            this.AIController.StartAttackServer();
        }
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

    public override bool IsUISlotRemovedStart()
    {
        return !IsAffectedByMainPlayer();
    }

    /// <summary>
    /// When the time is up the raiders give up and leave.
    /// </summary>
    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (AIController == null || AIController.IsEventOverFailed)
        {
            return REMOVE_REASON.SUCCESSES_WA;
        }

        if (AIController.IsEventOverSuccess)
        {
            return REMOVE_REASON.FAILED_WA;
        }

        if (NTTimerMinTime.IsFinished())
        {
            AIController.StartLeaveMapServer();
            return REMOVE_REASON.TIMEOUT_WA;
        }

        return REMOVE_REASON.NULL;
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

        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Npc>(AIController.Npcs, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);

        return this.creatureLastFound != null;
    }
}
