using UnityEngine.Networking;

/// <summary>
/// Network helpers. ForceInitialize readies a connection the UNet server did not open itself (a
/// Steam P2P connection): it gets a free connection id of its own - ids start after the host's
/// own connection (0) - a host id marking it as external, an address and the ready flag, so the
/// server can take it with NetworkServer.AddExternalConnection.
/// </summary>
public static class NTExtensions
{
    /// <summary>
    /// Host id given to external connections.
    /// </summary>
    public const int HOST_ID_EXTERNAL = 1;

    private const int CONNECTION_ID_FIRST_EXTERNAL = 1;

    private static int connectionIDNext = CONNECTION_ID_FIRST_EXTERNAL;

    public static void ForceInitialize(this NetworkConnection networkConnection)
    {
        networkConnection.connectionId = connectionIDNext++;
        networkConnection.hostId = HOST_ID_EXTERNAL;
        networkConnection.address = "external:" + networkConnection.connectionId;
        networkConnection.isReady = true;
    }

    /// <summary>
    /// Hands out ids from the first one again (when the server stops).
    /// </summary>
    public static void ResetConnectionIDs()
    {
        connectionIDNext = CONNECTION_ID_FIRST_EXTERNAL;
    }
}
