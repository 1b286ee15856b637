/// <summary>
/// A colonist's mental break-down (AIControllerNpcBreakDown). It lasts its time, or ends early
/// when the colonist died or the break-down controller was taken from him.
/// </summary>
public class AIEventColonistBreakDown : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public Npc Npc;

    public AIEventColonistBreakDown()
    {

    }

    /// <summary>
    /// time is in seconds; the timer takes milliseconds.
    /// </summary>
    public void AfterInit(Npc npc, float time, long timeStamp)
    {
        this.Npc = npc;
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
        if (Npc == null || Npc.NpcStatusController.IsDead() || Npc.AIControllerMentalBreakDown == null)
        {
            return REMOVE_REASON.ENDED;
        }

        return base.UpdateAIEventAndCheckDestroy();
    }

    /// <summary>
    /// The colonist comes back to his senses with the end of the event.
    /// </summary>
    public override void DestroyBoth(long timeStamp)
    {
        base.DestroyBoth(timeStamp);

        if (Npc != null && Npc.AIControllerMentalBreakDown != null)
        {
            AINpcManager.RemoveNpcBreakDown(Npc);
        }
    }

    public override bool IsGoToLocationVisible()
    {
        return Npc != null;
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (Npc == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        return LogInfo.TryGoToTargetPositionFromObject(Npc);
    }
}
