using System;
using UnityEngine.Networking;

/// <summary>
/// The server side of this machine (a host, or a single player game, which is a server nobody
/// else joined): it runs the UNet server, registers every player that connects - the host's own
/// player over its in-process connection (id 0), Steam players over their P2P connections - in
/// NTClientPool, and hands the players' messages to the handlers of NetworkMsgManager.
/// </summary>
public class NetworkMainServer
{
    /// <summary>
    /// Port the server listens on.
    /// </summary>
    public const int PORT = 7777;

    public NTClientPool NTClientPool = new NTClientPool();

    public bool IsActive { get; private set; }

    /// <summary>
    /// Steam id of the host in a Steam game (0 otherwise); the host's own player gets it.
    /// </summary>
    public ulong HostSteamID { get; private set; }

    private NetworkMsgManager networkMsgManager;
    private NetworkClientManager networkClientManager;

    public void Init(NetworkMsgManager networkMsgManager, NetworkClientManager networkClientManager)
    {
        this.networkMsgManager = networkMsgManager;
        this.networkClientManager = networkClientManager;
    }

    /// <summary>
    /// Starts the server with no players yet; hostSteamID is the host's Steam id in a Steam game.
    /// </summary>
    public void StartServer(ulong hostSteamID)
    {
        if (IsActive)
        {
            StopServer();
        }
        HostSteamID = hostSteamID;
        if (!NetworkServer.Listen(PORT))
        {
            Log.Writeln(Log.NTERR, "NetworkMainServer: cannot listen on port " + PORT);
        }
        NetworkServer.RegisterHandler(MsgType.Connect, OnServerConnect);
        NetworkServer.RegisterHandler(MsgType.Disconnect, OnServerDisconnect);
        networkMsgManager.RegisterHandlersServer();
        IsActive = true;
        Log.Writeln(Log.NTWORK, "Server started" + (hostSteamID != 0 ? " [steam " + hostSteamID + "]" : string.Empty));
    }

    /// <summary>
    /// Stops the server and forgets all players.
    /// </summary>
    public void StopServer()
    {
        if (IsActive)
        {
            NetworkServer.Shutdown();
            Log.Writeln(Log.NTWORK, "Server stopped");
        }
        IsActive = false;
        HostSteamID = 0;
        NTClientPool.ResetToNull();
        NTExtensions.ResetConnectionIDs();
    }

    /// <summary>
    /// A player connected in-process (the host's own player): it registers like any other.
    /// </summary>
    private void OnServerConnect(NetworkMessage netMsg)
    {
        ulong steamID = netMsg.conn.connectionId == NetworkMsgManager.HOST_ID ? HostSteamID : 0;
        networkClientManager.StartNTClientRegisterServer(netMsg.conn, steamID);
    }

    private void OnServerDisconnect(NetworkMessage netMsg)
    {
        Log.Writeln(Log.NTWORK, "Connection lost: " + netMsg.conn.connectionId);
        networkClientManager.DestroyNTClient(netMsg.conn);
    }

    //NetworkMessage:

    /// <summary>
    /// A player loading the save file asks for its next package.
    /// </summary>
    public void OnNTMC_NextLoadData(NTMC_NextLoadData ntMsg, NTMsgInfo msgInfo)
    {
        networkMsgManager.PrintMsgLogServer(msgInfo);
        MainManager.NetworkMainManager.NetworkMainLoadManager.OnNextLoadData(msgInfo.ID);
    }
}
