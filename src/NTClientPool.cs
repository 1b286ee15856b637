using System;
using System.Collections.Generic;
using UnityEngine.Networking;

/// <summary>
/// The players of a session as one side knows them, by id. The server keeps one per connection
/// (the id is the connection id); a client keeps the players the server told it about, its own
/// among them as MainNTClient, and the host it talks to as HostNTClient.
/// </summary>
public class NTClientPool
{
    public Dictionary<Int32, NTClient> NTClients = new Dictionary<Int32, NTClient>();

    /// <summary>
    /// The player at this machine (on the server: the host's own player).
    /// </summary>
    public NTClient MainNTClient;

    /// <summary>
    /// Client side: the host this client is connected to. Not one of the players in NTClients.
    /// </summary>
    public NTClient HostNTClient;

    /// <summary>
    /// Adds (or replaces) the player with the id in nts, reached over networkConnection.
    /// </summary>
    public NTClient AddNTClient(NetworkConnection networkConnection, NTS_NTClientInfo nts)
    {
        NTClient ntClient = new NTClient(networkConnection, nts);
        NTClients[ntClient.ID] = ntClient;
        return ntClient;
    }

    /// <summary>
    /// Removes the player with the id; null if there was none.
    /// </summary>
    public NTClient RemoveNTClient(int id)
    {
        NTClient ntClient;
        if (!NTClients.TryGetValue(id, out ntClient))
        {
            return null;
        }
        NTClients.Remove(id);
        if (MainNTClient == ntClient)
        {
            MainNTClient = null;
        }
        return ntClient;
    }

    /// <summary>
    /// Takes over name, status and ids from nts for the player with its id; null if unknown.
    /// </summary>
    public NTClient UpdateNTClient(NTS_NTClientInfo nts)
    {
        NTClient ntClient = GetClientByID(nts.ClientID);
        if (ntClient == null)
        {
            return null;
        }
        ntClient.UpdateFromNTS(nts);
        return ntClient;
    }

    public void UpdateNTClientAvator(int id, NTS_Image nts)
    {
        NTClient ntClient = GetClientByID(id);
        if (ntClient != null)
        {
            ntClient.SetAvatarFromNTS(nts);
        }
    }

    /// <summary>
    /// Client side: remembers the host, reached over networkConnection.
    /// </summary>
    public NTClient CreateHostNTClient(NetworkConnection networkConnection)
    {
        HostNTClient = new NTClient(networkConnection, new NTS_NTClientInfo
        {
            ClientID = NetworkMsgManager.HOST_ID,
            ClientName = "host",
            IsHost = true,
            Status = NTClient.STATUS.CONNECTED,
        });
        return HostNTClient;
    }

    /// <summary>
    /// Client side: adds this machine's own player as the server described it.
    /// </summary>
    public NTClient CreateMainNTClient(NetworkConnection networkConnection, NTS_NTClientInfo nts)
    {
        MainNTClient = AddNTClient(networkConnection, nts);
        return MainNTClient;
    }

    public NTClient GetClientByID(int id)
    {
        NTClient ntClient;
        NTClients.TryGetValue(id, out ntClient);
        return ntClient;
    }

    public NTClient GetClientBySteamID(ulong steamID)
    {
        foreach (KeyValuePair<Int32, NTClient> ntClient in NTClients)
        {
            if (ntClient.Value.SteamID == steamID)
            {
                return ntClient.Value;
            }
        }
        return null;
    }

    public void ResetToNull()
    {
        NTClients.Clear();
        MainNTClient = null;
        HostNTClient = null;
    }
}
