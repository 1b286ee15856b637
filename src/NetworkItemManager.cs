using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Messages about item containers as a whole: a player taking over (claiming) an item container of
/// another owner. The request goes to the server (ItemContainerManager.NTTryOverTakeItemContainerServer
/// checks and applies it) and the answer, taken over or rejected, goes to the other players,
/// numbered so they replay it in order. The sending side is static because ItemContainerManager's
/// callers are; NetworkMainManager holds the instance that receives.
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

    private static NetworkMsgManager GetNetworkMsgManager()
    {
        return MainManager.NetworkMainManager == null ? null : MainManager.NetworkMainManager.NetworkMsgManager;
    }
}
