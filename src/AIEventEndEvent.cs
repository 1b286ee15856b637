/// <summary>
/// The end of a game shown to one player: it follows his space program step by step (State, the
/// stage shown by the end screens of the event item), or in the demo the monument (DemoState). It
/// stays linked in AIEndEventManager while it runs, which keeps the ordinary AI events away.
/// </summary>
public class AIEventEndEvent : AIEvent
{
    /// <summary>
    /// Stage of the demo end; IDLE outside the demo. Same values as AIEndEventManager.DEMO_STATE,
    /// the monument's state it mirrors.
    /// </summary>
    public enum DEMO_STATE
    {
        IDLE,
        IN_PROGRESS,
        DESTROYED
    }

    public enum COMMAND_TYPE
    {
        NULL,
        OKAY,
        EXECUTE
    }

    public AIEndEventManager.SP_STATE State = AIEndEventManager.SP_STATE.NULL;

    public DEMO_STATE DemoState = DEMO_STATE.IDLE;

    public AIEventEndEvent()
    {

    }

    /// <summary>
    /// The end phase lasts at least the item's EndEventTime (seconds).
    /// </summary>
    public void AfterInit(long timeStamp)
    {
        NTTimerMinTime.ReInit(timeStamp, (long)(ItemAIEvent.AIEventEndEventInfo.EndEventTime * 1000f));
        AIEndEventManager.LinkEventServer(GetOwnerIDSingle(), EventID);
        UpdateStates();
    }

    /// <summary>
    /// Takes the current step of the owner's space program and, in the demo, of his monument.
    /// </summary>
    private void UpdateStates()
    {
        BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(GetOwnerIDSingle());
        if (buildComponentSpaceProgram != null)
        {
            State = buildComponentSpaceProgram.State;
        }

        DemoState = DEMO_STATE.IDLE;
        foreach (BuildComponentColonyStone monument in AIEndEventManager.DemoMonuments)
        {
            if (monument != null && monument.NTIdentity.OwnerID == GetOwnerIDSingle())
            {
                DemoState = (DEMO_STATE)(int)monument.DemoState;
                break;
            }
        }
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        if (type == (byte)COMMAND_TYPE.NULL || type == (byte)COMMAND_TYPE.OKAY)
        {
            Close();
            return false;
        }

        MarkWFSV();
        return true;
    }

    public override void UpdateClient()
    {
        base.UpdateClient();
        UpdateStates();
    }

    /// <summary>
    /// Fails when the owner lost his space program or his monument; ends once the ship launched
    /// and the end phase time is over.
    /// </summary>
    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        UpdateStates();

        if (DemoState == DEMO_STATE.DESTROYED)
        {
            return REMOVE_REASON.FAILED_WA;
        }

        if (DemoState == DEMO_STATE.IDLE && AIEndEventManager.GetBuildComponentSpaceProgram(GetOwnerIDSingle()) == null)
        {
            return REMOVE_REASON.FAILED_WA;
        }

        if (State == AIEndEventManager.SP_STATE.LAUNCH_SPACESHIP && NTTimerMinTime.IsFinished())
        {
            return REMOVE_REASON.ENDED_WA;
        }

        return REMOVE_REASON.NULL;
    }

    public override void DestroyBoth(long timeStamp)
    {
        base.DestroyBoth(timeStamp);
        AIEndEventManager.UnlinkEvent(EventID);
    }

    public override string TimeLeft()
    {
        if (State != AIEndEventManager.SP_STATE.LAUNCH_SPACESHIP)
        {
            return "-";
        }

        return base.TimeLeft();
    }

    public override bool IsSpecialEvent()
    {
        return true;
    }

    public override bool IsGoToLocationVisible()
    {
        return AIEndEventManager.GetBuildComponentSpaceProgram(GetOwnerIDSingle()) != null;
    }

    public override bool TryGoToLocation(int ownerID)
    {
        BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(GetOwnerIDSingle());
        if (buildComponentSpaceProgram == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        return LogInfo.TryGoToTargetPositionFromObject(buildComponentSpaceProgram);
    }
}
