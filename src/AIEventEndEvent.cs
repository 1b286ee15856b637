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
        EXECUTE,
        CHOOSE_CREW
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
    /// Takes the current step of the owner's space program and, in the demo, of his monument; the
    /// event panel showing it shows a new step with its options.
    /// </summary>
    private void UpdateStates()
    {
        AIEndEventManager.SP_STATE state = State;
        BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(GetOwnerIDSingle());
        if (buildComponentSpaceProgram != null)
        {
            buildComponentSpaceProgram.RecalculateState();
            State = buildComponentSpaceProgram.State;
        }
        if (State != state)
        {
            Log.Writeln(Log.INFO, "Space program: " + State);
            if (MainManager.UIManager.UIEventInfoPanelScript.IsSelected(this))
            {
                MainManager.UIManager.UIEventInfoPanelScript.ReInit(this);
            }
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

        BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(GetOwnerIDSingle());
        if (type == (byte)COMMAND_TYPE.CHOOSE_CREW && buildComponentSpaceProgram != null)
        {
            // The colonist chosen is asked for at the host, as a grave's is.
            MainManager.UIManager.UINpcSelectionPanelScript.ReInit(npc => MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentLinkNpcClient(
                new NTS_BuildComponentLinkNpc { NTIdentityIDBuildComponent = buildComponentSpaceProgram.NTIdentity.ID, NTIdentityIDNpc = npc.NTIdentity.ID }),
                new UnityEngine.Vector3(0f, 0f, 400f), UINpcSelectionPanelScript.TYPE.SPACE_PROGRAM, GetOwnerIDSingle(), buildComponentSpaceProgram);
            return false;
        }

        MarkWFSV();
        return true;
    }

    /// <summary>
    /// Execute runs the test of a test step once it is valid, and launches the ship once its crew
    /// sits in it.
    /// </summary>
    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(GetOwnerIDSingle());
        if (type == (byte)COMMAND_TYPE.EXECUTE && buildComponentSpaceProgram != null)
        {
            if (State >= AIEndEventManager.SP_STATE.START_TEST_0 && State <= AIEndEventManager.SP_STATE.START_TEST_2 && buildComponentSpaceProgram.SPTestPrepareInfoAll.IsStartTestPhaseValid())
            {
                buildComponentSpaceProgram.SPTestPrepareInfoAll.TestsDone++;
            }
            else if (State == AIEndEventManager.SP_STATE.CHOOSE_CREW && buildComponentSpaceProgram.SPNpcsInfoAll.IsLaunchSpaceShipValid())
            {
                buildComponentSpaceProgram.IsLaunched = true;
            }
            UpdateStates();
        }

        base.MakeOwnerTypeActionServer(ownerID, type);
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
