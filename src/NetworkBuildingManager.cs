using UnityEngine;

/// <summary>
/// Messages about building as a whole. A player's request to cancel moving a build component goes
/// to the server, which destroys the planned destination (BuildMoveManager); the destroy reaches the
/// clients through the build structure messages.
/// </summary>
public class NetworkBuildingManager : MonoBehaviour
{
    public NetworkMsgManager NetworkMsgManager;

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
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
