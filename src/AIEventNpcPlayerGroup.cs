/// <summary>
/// Shows a chase between players' npcs (AIControllerNpcPlayerGroup): who is hunted and who hunts.
/// It ends when the chase is over or its time ran out, and then removes the group.
/// </summary>
public class AIEventNpcPlayerGroup : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public AIControllerNpcPlayerGroup AIController;

    private Creature creatureLastFound;

    public AIEventNpcPlayerGroup()
    {

    }

    /// <summary>
    /// time is in seconds; the timer takes milliseconds.
    /// </summary>
    public void AfterInit(AIControllerNpcPlayerGroup aiController, float time, long timeStamp)
    {
        this.AIController = aiController;
        NTTimerMinTime.ReInit(timeStamp, (long)(time * 1000f));
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        // Both commands only close the local view; the chase decides when the event ends.
        Close();
        return false;
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (AIController == null || AIController.IsEventOver)
        {
            return REMOVE_REASON.ENDED_WA;
        }

        return base.UpdateAIEventAndCheckDestroy();
    }

    /// <summary>
    /// The group goes with its event.
    /// </summary>
    public override void DestroyBoth(long timeStamp)
    {
        base.DestroyBoth(timeStamp);

        if (AIController != null)
        {
            AINpcManager.RemoveNpcPlayerGroup(AIController);
        }
    }

    public override bool IsGoToLocationVisible()
    {
        return AIController != null;
    }

    /// <summary>
    /// Steps through the hunted npcs.
    /// </summary>
    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Npc>(AIController.NpcsA, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);

        return this.creatureLastFound != null;
    }
}
