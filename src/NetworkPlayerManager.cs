using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The human players of the running world. Once a world is created or loaded, CreateNTPlayers
/// takes every player of this machine's client pool (on the host the server's, on a client the
/// one the host told it about) and links it to the party it plays (its client id is its owner id):
/// a player slot of the world's parties. Its shared settings (camera position, transparency modes)
/// start over until the player's first settings update arrives.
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
}
