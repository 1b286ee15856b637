using UnityEngine.Networking;

/// <summary>
/// The client of a Steam lobby member: its connection to the lobby owner is an STNetworkConnection
/// over Steam P2P, so it counts as connected as soon as the P2P session is accepted.
/// </summary>
public class STNetworkClient : NetworkClient
{
    public STNetworkClient(NetworkConnection networkConnection) : base(networkConnection)
    {
    }
}
