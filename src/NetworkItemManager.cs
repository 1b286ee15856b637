using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Messages about item containers as a whole: item containers spawned, and a player taking over
/// (claiming) an item container of another owner. A request goes to the server (a spawn to
/// ItemCreator, a take-over to ItemContainerManager.NTTryOverTakeItemContainerServer, which checks
/// and applies it) and the result goes to the other players, numbered so they replay it in order.
/// The sending side is static because ItemCreator's and ItemContainerManager's callers are;
/// NetworkMainManager holds the instance that receives.
/// </summary>
public class NetworkItemManager : MonoBehaviour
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

    /// <summary>
    /// Server: item containers the host's own player asked to take over; the host's player waits for
    /// the answer like any other player and gets it too.
    /// </summary>
    private static readonly HashSet<int> overTakesOfMainPlayer = new HashSet<int>();

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    public void ResetToNull()
    {
        NTSequenzedControllerSend.ResetToNull();
        NTSequenzedControllerReceive.ResetToNull();
        overTakesOfMainPlayer.Clear();
    }

    /// <summary>
    /// Client: asks to take over an item container.
    /// </summary>
    public static void SendItemContainerOvertakeClient(NTS_ItemContainerOverTake nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToHost(new NTMC_ItemContainerOverTake { NTS_ItemContainerOverTake = nts });
    }

    /// <summary>
    /// Server: the request is made for the player who sent it.
    /// </summary>
    public void OnNTMC_ItemContainerOverTake(NTMC_ItemContainerOverTake ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_ItemContainerOverTake nts = ntMsg.NTS_ItemContainerOverTake;
        nts.OwnerID = msgInfo.ID;
        if (msgInfo.ID == NetworkMsgManager.HOST_ID)
        {
            overTakesOfMainPlayer.Add(nts.NTIdentidyItemContainer);
        }
        ItemContainerManager.NTTryOverTakeItemContainerServer(nts);
    }

    /// <summary>
    /// Server: the answer to a take-over request (applied here already). The other players get it;
    /// the host's own player too when it asked.
    /// </summary>
    public static void SendItemContainerOvertakeServer(NTS_ItemContainerOverTake nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        NTMS_ItemContainerOverTake msg = new NTMS_ItemContainerOverTake { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_ItemContainerOverTake = nts };
        if (overTakesOfMainPlayer.Remove(nts.NTIdentidyItemContainer))
        {
            networkMsgManager.SendMsgToAllClients(msg);
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(msg);
    }

    public void OnNTMS_ItemContainerOverTake(NTMS_ItemContainerOverTake ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_ItemContainerOverTakeAction);
    }

    private void OnNTMS_ItemContainerOverTakeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_ItemContainerOverTake nts = ((NTMS_ItemContainerOverTake)msg).NTS_ItemContainerOverTake;
        if (NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyItemContainer) == null)
        {
            Log.Writeln(Log.NTERR, "Item container " + nts.NTIdentidyItemContainer + " to take over not found");
            return;
        }
        ItemContainerManager.NTTryOverTakeItemContainerClient(nts);
    }

    /// <summary>
    /// An order to spawn the item unit around the terrain block: on the server it is spawned at
    /// once, on a client it goes to the server.
    /// </summary>
    public static void SendItemUnitSpawn(ItemUnitResource itemUnit, TerrainBlock terrainBlock, int ownerID)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (NTSettings.IsServer() || networkMsgManager == null)
        {
            ItemCreator.TrySpawnItemUnitServer(itemUnit, terrainBlock, ownerID);
            return;
        }
        NTS_ItemContainer nts = new NTS_ItemContainer { NTS_NTIdentity = new NTS_NTIdentity { ID = -1, OwnerID = ownerID }, NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(itemUnit), TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(terrainBlock) };
        networkMsgManager.SendMsgToHost(new NTMC_ItemContainersSpawn { NTS_ItemContainersSpawn = new NTS_ItemContainersSpawn { NTS_ItemContainer = new NTS_ItemContainer[] { nts } } });
    }

    public void OnNTMC_ItemContainersSpawn(NTMC_ItemContainersSpawn ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        foreach (NTS_ItemContainer nts in ntMsg.NTS_ItemContainersSpawn.NTS_ItemContainer)
        {
            ItemCreator.TrySpawnItemUnitServer(NTS_ItemUnitResource.ConvertTo(nts.NTS_ItemUnit), NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlock), nts.NTS_NTIdentity.OwnerID);
        }
    }

    /// <summary>
    /// Server: item containers spawned here (ItemCreator's "Server" calls); the other players spawn
    /// them too, under the same ids.
    /// </summary>
    public static void SendItemContainersSpawnServer(NTS_ItemContainersSpawn nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null || !NTSettings.IsServer())
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_ItemContainersSpawn { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_ItemContainersSpawn = nts });
    }

    public void OnNTMS_ItemContainersSpawn(NTMS_ItemContainersSpawn ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_ItemContainersSpawnAction);
    }

    private void OnNTMS_ItemContainersSpawnAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        ItemCreator.SpawnItemContrainersClient(ref ((NTMS_ItemContainersSpawn)msg).NTS_ItemContainersSpawn);
    }

    private static NetworkMsgManager GetNetworkMsgManager()
    {
        return MainManager.NetworkMainManager == null ? null : MainManager.NetworkMainManager.NetworkMsgManager;
    }
}
