using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The human players of the running world. Once a world is created or loaded, CreateNTPlayers
/// takes every player of this machine's client pool (on the host the server's, on a client the
/// one the host told it about) and links it to the party it plays (its client id is its owner id):
/// a player slot of the world's parties. Its shared settings (camera position, transparency modes)
/// start over until the player's first settings update arrives. A player's ping (a banner set in
/// the multiplayer control mode) goes to the host, which hands it to the players it is shown to.
/// </summary>
public class NetworkPlayerManager : MonoBehaviour
{
    /// <summary>
    /// The parties played by the players of the world, by owner id.
    /// </summary>
    public Dictionary<int, AIPlayer> NTPlayers = new Dictionary<int, AIPlayer>();

    public void CreateNTPlayers()
    {
        NTPlayers.Clear();
        NTClientPool ntClientPool = NTSettings.IsServer()
            ? MainManager.NetworkMainManager.NetworkMainServer.NTClientPool
            : MainManager.NetworkMainManager.NetworkMainClient.NTClientPool;

        foreach (KeyValuePair<int, NTClient> pair in ntClientPool.NTClients)
        {
            AddNTPlayer(pair.Key);
        }
        // The main player takes part even before its client is registered in the pool.
        AddNTPlayer(NTSettings.MAIN_OWNER_ID);

        Log.Writeln(Log.NTWORK, "Players in the world: " + NTPlayers.Count);
    }

    /// <summary>
    /// The party played by the player with ownerID, or null if nobody plays it.
    /// </summary>
    public AIPlayer GetNTPlayer(int ownerID)
    {
        AIPlayer aiPlayer;
        return NTPlayers.TryGetValue(ownerID, out aiPlayer) ? aiPlayer : null;
    }

    private void AddNTPlayer(int ownerID)
    {
        if (NTPlayers.ContainsKey(ownerID))
        {
            return;
        }
        AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(ownerID);
        if (aiPlayer == null || !aiPlayer.IsPlayer)
        {
            Log.Writeln(Log.NTERR, "No player slot for player " + ownerID);
            return;
        }
        aiPlayer.AIPlayerSettings = new AIPlayerSettings();
        NTPlayers.Add(ownerID, aiPlayer);
    }

    /// <summary>
    /// Client: the local player pings the position; it is shown to the players whose check mark in
    /// the multiplayer control panel is on.
    /// </summary>
    public void SendAIMPControlPingClient(Vector3 position, PlayerInteractController.MPCONTROL_TYPE type)
    {
        List<int> aiPlayerIDsVisible = new List<int>();
        foreach (AIPlayerStateInfo.AIPlayerMPControlInfo info in AIPlayerStateManager.GetAIPlayerStateInfo(NTSettings.MAIN_OWNER_ID).AIPlayerMPControlInfos)
        {
            if (info.IsPing)
            {
                aiPlayerIDsVisible.Add(info.AIPlayer.OwnerID);
            }
        }
        NTS_AIMPControlPing nts = new NTS_AIMPControlPing { Position = position, AIPlayerIDThis = NTSettings.MAIN_OWNER_ID, AIPlayerIDsVisible = aiPlayerIDsVisible.ToArray(), Type = (byte)type };
        MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToHost(new NTMC_AIMPControlPing { NTS_AIMPControlPing = nts });
    }

    /// <summary>
    /// Server: the ping goes to each player it is shown to.
    /// </summary>
    public void OnNTMC_AIMPControlPing(NTMC_AIMPControlPing ntMsg, NTMsgInfo msgInfo)
    {
        MainManager.NetworkMainManager.NetworkMsgManager.PrintMsgLogServer(msgInfo);
        foreach (int ownerID in ntMsg.NTS_AIMPControlPing.AIPlayerIDsVisible)
        {
            NTClient ntClient = MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.GetClientByID(ownerID);
            if (ntClient != null)
            {
                MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToClient(ntClient.NetworkConnection, new NTMS_AIMPControlPing { NTS_AIMPControlPing = ntMsg.NTS_AIMPControlPing });
            }
        }
    }

    public void OnNTMS_AIMPControlPing(NTMS_AIMPControlPing ntMsg, NTMsgInfo msgInfo)
    {
        MainManager.NetworkMainManager.NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_AIMPControlPing nts = ntMsg.NTS_AIMPControlPing;
        AIPlayer aiPlayer = GetNTPlayer(nts.AIPlayerIDThis);
        Log.Writeln(Log.NTWORK, "Ping " + (PlayerInteractController.MPCONTROL_TYPE)nts.Type + " of " + (aiPlayer == null ? "-" : aiPlayer.Title) + " at " + nts.Position);
    }

    #region Science
    /// <summary>
    /// The main player chooses the field to research: the host applies it, a client asks the host.
    /// </summary>
    public void SendScienceSetProgressInfo(int scienceFieldID)
    {
        NTS_ScienceSetProgressInfo nts = new NTS_ScienceSetProgressInfo { TimeStamp = NTTimeManager.NTTimeGame, OwnerID = NTSettings.MAIN_OWNER_ID, ID = scienceFieldID };
        if (NTSettings.IsServer())
        {
            StartScienceSetProgressInfoServer(nts, null);
            return;
        }
        MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToHost(new NTMC_ScienceSetProgressInfo { NTS_ScienceSetProgressInfo = nts });
    }

    public void OnNTMC_ScienceSetProgressInfo(NTMC_ScienceSetProgressInfo ntMsg, NTMsgInfo msgInfo)
    {
        MainManager.NetworkMainManager.NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_ScienceSetProgressInfo nts = ntMsg.NTS_ScienceSetProgressInfo;
        nts.OwnerID = msgInfo.ID;
        StartScienceSetProgressInfoServer(nts, msgInfo.NetworkConnection);
    }

    /// <summary>
    /// Server: a choice the owner may make goes to every client; a refused one is told to the
    /// player who made it.
    /// </summary>
    private void StartScienceSetProgressInfoServer(NTS_ScienceSetProgressInfo nts, UnityEngine.Networking.NetworkConnection networkConnectionRequest)
    {
        if (!MainManager.ScienceManager.NTSetProgressInfo(nts))
        {
            NTS_ScienceActionInvalid invalid = new NTS_ScienceActionInvalid { OwnerID = nts.OwnerID, Reason = 0 };
            if (networkConnectionRequest == null)
            {
                MainManager.ScienceManager.NTActionInvalid(invalid);
                return;
            }
            MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToClient(networkConnectionRequest, new NTMS_ScienceActionInvalid { NTS_ScienceActionInvalid = invalid });
            return;
        }
        MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_ScienceSetProgressInfo { NTS_ScienceSetProgressInfo = nts });
    }

    public void OnNTMS_ScienceSetProgressInfo(NTMS_ScienceSetProgressInfo ntMsg, NTMsgInfo msgInfo)
    {
        MainManager.NetworkMainManager.NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.ScienceManager.NTSetProgressInfo(ntMsg.NTS_ScienceSetProgressInfo);
    }

    public void OnNTMS_ScienceActionInvalid(NTMS_ScienceActionInvalid ntMsg, NTMsgInfo msgInfo)
    {
        MainManager.NetworkMainManager.NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.ScienceManager.NTActionInvalid(ntMsg.NTS_ScienceActionInvalid);
    }

    public void SendScienceAddSciencePointServer(NTS_ScienceAddSciencePoint nts)
    {
        MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_ScienceAddSciencePoint { NTS_ScienceAddSciencePoint = nts });
    }

    public void OnNTMS_ScienceAddSciencePoint(NTMS_ScienceAddSciencePoint ntMsg, NTMsgInfo msgInfo)
    {
        MainManager.NetworkMainManager.NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.ScienceManager.NTAddSciencePoint(ntMsg.NTS_ScienceAddSciencePoint);
    }
    #endregion Science
}
