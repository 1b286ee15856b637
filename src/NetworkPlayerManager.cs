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
}
