using UnityEngine;

/// <summary>
/// Messages about the vegetation of the terrain: trees the server lets grow. The server has
/// spawned the tree already (TerrainTreeManager.SpawnTreeServer); every other player spawns the
/// same tree, in the order the server sent them. The sending side is static because its caller
/// sends from a static context; NetworkMainManager holds the instance that receives.
/// </summary>
public class NetworkTerrainVegetationManager : MonoBehaviour
{
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager (shared by the sending side).
    /// </summary>
    public static NTSequenzedControllerNormal NTSequenzedControllerSend = new NTSequenzedControllerNormal();

    /// <summary>
    /// Order in which this machine replays the received messages.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedControllerReceive = new NTSequenzedControllerNormal();

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    public void ResetToNull()
    {
        NTSequenzedControllerSend.ResetToNull();
        NTSequenzedControllerReceive.ResetToNull();
    }

    /// <summary>
    /// Server: a tree grew on a terrain block.
    /// </summary>
    public static void SendTerrainTreeSpawnServer(NTS_TerrainTreeSpawn nts)
    {
        if (MainManager.NetworkMainManager == null || MainManager.NetworkMainManager.NetworkMsgManager == null)
        {
            return;
        }
        MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_TerrainTreeSpawn { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_TerrainTreeSpawn = nts });
    }

    public void OnNTMS_TerrainTreeSpawn(NTMS_TerrainTreeSpawn ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_TerrainTreeSpawnAction);
    }

    private void OnNTMS_TerrainTreeSpawnAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        if (MainManager.TerrainManager == null || MainManager.TerrainManager.TerrainTreeManager == null)
        {
            return;
        }
        MainManager.TerrainManager.TerrainTreeManager.SpawnTreeClient(((NTMS_TerrainTreeSpawn)msg).NTS_TerrainTreeSpawn);
    }
}
