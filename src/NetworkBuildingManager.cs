using UnityEngine;

/// <summary>
/// Messages about building as a whole. A player's request to cancel moving a build component goes
/// to the server, which destroys the planned destination (BuildMoveManager); the destroy reaches the
/// clients through the build structure messages: after each frame the server sends the destroys
/// BuildStructureManager queued, numbered so they are replayed in order.
/// </summary>
public class NetworkBuildingManager : MonoBehaviour
{
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedController = new NTSequenzedControllerNormal();

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    public void ResetToNull()
    {
        NTSequenzedController.ResetToNull();
    }

    /// <summary>
    /// Server: the destroys of this frame go to the clients.
    /// </summary>
    private void LateUpdate()
    {
        foreach (NTS_BUILDSTRUCTURE_DestroyN nts in BuildStructureManager.TakeNTSDestroyNToSend())
        {
            NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BUILDSTRUCTURE_DestroyN { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BUILDSTRUCTURE_DestroyN = nts });
        }
        foreach (NTS_BUILDSTRUCTURE_DestroyE nts in BuildStructureManager.TakeNTSDestroyEToSend())
        {
            NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BUILDSTRUCTURE_DestroyE { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BUILDSTRUCTURE_DestroyE = nts });
        }
    }

    public void OnNTMS_BUILDSTRUCTURE_DestroyN(NTMS_BUILDSTRUCTURE_DestroyN ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BUILDSTRUCTURE_DestroyNAction);
    }

    private void OnNTMS_BUILDSTRUCTURE_DestroyNAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        BuildStructureManager.NTDestroyClient(((NTMS_BUILDSTRUCTURE_DestroyN)msg).NTS_BUILDSTRUCTURE_DestroyN);
    }

    public void OnNTMS_BUILDSTRUCTURE_DestroyE(NTMS_BUILDSTRUCTURE_DestroyE ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BUILDSTRUCTURE_DestroyEAction);
    }

    private void OnNTMS_BUILDSTRUCTURE_DestroyEAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CombatManager.NT_BUILDSTRUCTURE_DestroyEClient(((NTMS_BUILDSTRUCTURE_DestroyE)msg).NTS_BUILDSTRUCTURE_DestroyE);
    }

    /// <summary>
    /// Client: asks to cancel the move of a build component.
    /// </summary>
    public void SendBuildMoveBuildComponentActionClient(NTS_MoveBuildComponentAction nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_MoveBuildComponentAction { NTS_MoveBuildComponentAction = nts });
    }

    /// <summary>
    /// Server: only the owner of the moved build component may cancel its move.
    /// </summary>
    public void OnNTMC_MoveBuildComponentAction(NTMC_MoveBuildComponentAction ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(ntMsg.NTS_MoveBuildComponentAction.NTIdentidyID);
        if (buildComponent == null || buildComponent.NTIdentity.OwnerID != msgInfo.ID)
        {
            Log.Writeln(Log.NTERR, "Build move cancel rejected: build component " + ntMsg.NTS_MoveBuildComponentAction.NTIdentidyID + (buildComponent == null ? " not found" : " not owned by " + msgInfo.ID));
            return;
        }
        BuildMoveManager.TryCancelBuildComponentMoveServer(ntMsg.NTS_MoveBuildComponentAction);
    }
}
