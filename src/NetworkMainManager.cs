using System;
using Steamworks;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Holds the network side of the game: the server and client of this machine, the message
/// manager, and the managers that send and handle the game's messages by topic. It decides how
/// this machine takes part (NTSettings.NetworkMode): out of a Steam lobby the game is a single
/// player game, that is a server with the host's own player connected in-process and nobody else;
/// creating a Steam lobby makes it a Steam host, joining one a Steam client, and leaving the lobby
/// (or leaving a world) turns it back into a single player host.
/// </summary>
public class NetworkMainManager : MonoBehaviour
{
    public NetworkMainServer NetworkMainServer;
    public NetworkMainClient NetworkMainClient;
    public NetworkMsgManager NetworkMsgManager;

    public NetworkClientManager NetworkClientManager;
    public NetworkMainLoadManager NetworkMainLoadManager;
    public NetworkStateUpdateManager NetworkStateUpdateManager;
    public NetworkNpcJobManager NetworkNpcJobManager;
    public NetworkNpcManager NetworkNpcManager;
    public NetworkBuildComponentManager NetworkBuildComponentManager;
    public NetworkBuildingManager NetworkBuildingManager;
    public NetworkTerrainZoneManager NetworkTerrainZoneManager;
    public NetworkStatusManager NetworkStatusManager;
    public NetworkCombatManager NetworkCombatManager;
    public NetworkPlayerManager NetworkPlayerManager;
    public NetworkSettingsManager NetworkSettingsManager;
    public NetworkItemManager NetworkItemManager;
    public NetworkTerrainVegetationManager NetworkTerrainVegetationManager;
    public NetworkAISpawnManager NetworkAISpawnManager;
    public NetworkAIEventManager NetworkAIEventManager;

    private bool isInit;

    /// <summary>
    /// Creates the server, client and message manager, links the managers and starts this
    /// machine as a single player host.
    /// </summary>
    public void Init()
    {
        NetworkMainServer = new NetworkMainServer();
        NetworkMainClient = new NetworkMainClient();
        NetworkMsgManager = new NetworkMsgManager();

        NetworkClientManager = GetOrAddManager(NetworkClientManager);
        NetworkMainLoadManager = GetOrAddManager(NetworkMainLoadManager);
        NetworkStateUpdateManager = GetOrAddManager(NetworkStateUpdateManager);
        NetworkNpcJobManager = GetOrAddManager(NetworkNpcJobManager);
        NetworkNpcManager = GetOrAddManager(NetworkNpcManager);
        NetworkBuildComponentManager = GetOrAddManager(NetworkBuildComponentManager);
        NetworkBuildingManager = GetOrAddManager(NetworkBuildingManager);
        NetworkTerrainZoneManager = GetOrAddManager(NetworkTerrainZoneManager);
        NetworkStatusManager = GetOrAddManager(NetworkStatusManager);
        NetworkCombatManager = GetOrAddManager(NetworkCombatManager);
        NetworkPlayerManager = GetOrAddManager(NetworkPlayerManager);
        NetworkSettingsManager = GetOrAddManager(NetworkSettingsManager);
        NetworkItemManager = GetOrAddManager(NetworkItemManager);
        NetworkTerrainVegetationManager = GetOrAddManager(NetworkTerrainVegetationManager);
        NetworkAISpawnManager = GetOrAddManager(NetworkAISpawnManager);
        NetworkAIEventManager = GetOrAddManager(NetworkAIEventManager);

        NetworkMsgManager.Init(NetworkMainServer, NetworkMainClient);
        NetworkMainServer.Init(NetworkMsgManager, NetworkClientManager);
        NetworkMainClient.Init(NetworkMsgManager, NetworkClientManager);
        NetworkClientManager.Init(NetworkMainServer, NetworkMainClient, NetworkMsgManager);
        NetworkMainLoadManager.Init(NetworkMainServer, NetworkMainClient, NetworkMsgManager);
        NetworkStateUpdateManager.Init(NetworkMsgManager);
        NetworkNpcJobManager.Init(NetworkMsgManager);
        NetworkNpcManager.Init(NetworkMsgManager);
        NetworkBuildComponentManager.Init(NetworkMsgManager);
        NetworkBuildingManager.Init(NetworkMsgManager);
        NetworkTerrainZoneManager.Init(NetworkMsgManager);
        NetworkStatusManager.Init(NetworkMsgManager);
        NetworkCombatManager.Init(NetworkMsgManager);
        NetworkSettingsManager.Init(NetworkMsgManager);
        NetworkItemManager.Init(NetworkMsgManager);
        NetworkTerrainVegetationManager.Init(NetworkMsgManager);
        NetworkAISpawnManager.Init(NetworkMsgManager);
        NetworkAIEventManager.Init(NetworkMsgManager);

        NetworkMsgManager.RegisterHandlerOwner(NetworkMainServer);
        NetworkMsgManager.RegisterHandlerOwner(NetworkMainClient);
        NetworkMsgManager.RegisterHandlerOwner(NetworkClientManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkMainLoadManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkStateUpdateManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkNpcJobManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkNpcManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkBuildComponentManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkBuildingManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkTerrainZoneManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkStatusManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkCombatManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkPlayerManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkSettingsManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkItemManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkTerrainVegetationManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkAISpawnManager);
        NetworkMsgManager.RegisterHandlerOwner(NetworkAIEventManager);

        isInit = true;
        StartHost(NTSettings.NETWORK_MODE.SINGLEPLAYER, 0);
    }

    /// <summary>
    /// The manager set in the scene, else the one on this object, else a new one on this object.
    /// </summary>
    private T GetOrAddManager<T>(T manager) where T : Component
    {
        if (manager != null)
        {
            return manager;
        }
        T component = GetComponent<T>();
        return component != null ? component : gameObject.AddComponent<T>();
    }

    private void Update()
    {
        if (!isInit)
        {
            return;
        }
        NetworkMainLoadManager.UpdateNetworkMainLoadManager();
        if (NTSettings.IS_SCENE_LOADED)
        {
            NetworkStateUpdateManager.UpdateNetworkStateUpdateManager();
        }
    }

    #region Start and stop

    /// <summary>
    /// Back to the menu state: the protocols and the ready and loading states start over and this
    /// machine is a single player host again.
    /// </summary>
    public void ResetToNull()
    {
        NetworkMainLoadManager.ResetToNull();
        NTSettings.IS_LOADING_GAME_SERVER = false;
        NTSettings.IS_LOADING_GAME_CLIENT = false;
        StartHost(NTSettings.NETWORK_MODE.SINGLEPLAYER, 0);
    }

    /// <summary>
    /// The host has registered this machine's player: the network is usable.
    /// </summary>
    public void SetClientConnected()
    {
        NetworkMainClient.SetConnected(true);
        NTSettings.IS_NETWORK_BLOCKED_BY_DISCONNECT = false;
        Log.Writeln(Log.NTWORK, "Connected as " + NTSettings.NetworkMode + " with owner id " + NTSettings.MAIN_OWNER_ID);
    }

    /// <summary>
    /// Makes this machine a single player host. A Steam host left alone in its lobby just turns
    /// into one (and leaves the lobby), keeping its player and its ready states; otherwise the
    /// host is started anew.
    /// </summary>
    public void TryStartHostSinglePlayer()
    {
        if (NTSettings.NetworkMode == NTSettings.NETWORK_MODE.SINGLEPLAYER && NetworkMainServer.IsActive)
        {
            return;
        }
        if (NTSettings.NetworkMode == NTSettings.NETWORK_MODE.HOST_STEAM && NetworkMainServer.IsActive && NetworkMainServer.NTClientPool.NTClients.Count <= 1)
        {
            NTSettings.NetworkMode = NTSettings.NETWORK_MODE.SINGLEPLAYER;
            STNetworkManager.DisconnectLobby(false);
            Log.Writeln(Log.NTWORK, "Steam host alone: continues as single player");
            return;
        }
        StartHost(NTSettings.NETWORK_MODE.SINGLEPLAYER, 0);
    }

    /// <summary>
    /// The own Steam lobby is open: host it, the host's player with its Steam id.
    /// </summary>
    public void TryStartHostSteam(ulong steamID)
    {
        StartHost(NTSettings.NETWORK_MODE.HOST_STEAM, steamID);
    }

    /// <summary>
    /// The own Steam lobby was left: back to a single player host.
    /// </summary>
    public void TryStopHostSteam()
    {
        if (NTSettings.NetworkMode != NTSettings.NETWORK_MODE.HOST_STEAM)
        {
            return;
        }
        StartHost(NTSettings.NETWORK_MODE.SINGLEPLAYER, 0);
    }

    /// <summary>
    /// Joined the Steam lobby of cSteamIDHost: this machine stops hosting and becomes its client
    /// over Steam P2P; the host registers the player when its first packet arrives.
    /// </summary>
    public void TryStartClientSteam(CSteamID cSteamIDHost)
    {
        StopAll();
        NTSettings.NetworkMode = NTSettings.NETWORK_MODE.CLIENT_STEAM;
        NTSettings.IS_IN_CONNECTING_MENU = true;
        NTSettings.IS_NETWORK_BLOCKED_BY_DISCONNECT = true;

        STNetworkConnection networkConnection = new STNetworkConnection(cSteamIDHost);
        NTExtensions.ForceInitialize(networkConnection);
        STNetworkClient stNetworkClient = new STNetworkClient(networkConnection);
        STNetworkManager.STNetworkClient = stNetworkClient;
        NetworkMainClient.StartClient(stNetworkClient);
        Log.Writeln(Log.NTWORK, "Client of steam host " + cSteamIDHost.m_SteamID);
    }

    /// <summary>
    /// Entered the Steam lobby of another player: this machine stops hosting and waits, neither
    /// server nor client, until the lobby's host answers its P2P request (TryStartClientSteam).
    /// </summary>
    public void StopHostJoinSteam()
    {
        StopAll();
    }

    /// <summary>
    /// Left the Steam lobby as a client (or while waiting to become one): back to a single player host.
    /// </summary>
    public void TryStopClientSteam()
    {
        if (NTSettings.NetworkMode != NTSettings.NETWORK_MODE.CLIENT_STEAM && NTSettings.NetworkMode != NTSettings.NETWORK_MODE.NULL)
        {
            return;
        }
        StartHost(NTSettings.NETWORK_MODE.SINGLEPLAYER, 0);
    }

    /// <summary>
    /// Starts the server anew in networkMode and connects the host's own player in-process; the
    /// network stays blocked until that player is registered (SetClientConnected).
    /// </summary>
    private void StartHost(NTSettings.NETWORK_MODE networkMode, ulong hostSteamID)
    {
        StopAll();
        NTSettings.NetworkMode = networkMode;
        NTSettings.IS_IN_CONNECTING_MENU = true;
        NTSettings.IS_NETWORK_BLOCKED_BY_DISCONNECT = true;
        NetworkMainServer.StartServer(hostSteamID);
        NetworkMainClient.StartClientLocal();
    }

    /// <summary>
    /// Stops client and server and starts every message stream over.
    /// </summary>
    private void StopAll()
    {
        NetworkMainClient.StopClient();
        NetworkMainServer.StopServer();
        NetworkClientManager.ResetToNull();
        NetworkMainLoadManager.ResetToNull();
        NetworkStateUpdateManager.ResetToNull();
        NetworkNpcJobManager.ResetToNull();
        NetworkNpcManager.ResetToNull();
        NetworkBuildComponentManager.ResetToNull();
        NetworkBuildingManager.ResetToNull();
        NetworkTerrainZoneManager.ResetToNull();
        NetworkStatusManager.ResetToNull();
        NetworkCombatManager.ResetToNull();
        NetworkSettingsManager.ResetToNull();
        NetworkItemManager.ResetToNull();
        NetworkTerrainVegetationManager.ResetToNull();
        NetworkAISpawnManager.ResetToNull();
        NetworkAIEventManager.ResetToNull();
        NTSettings.NetworkMode = NTSettings.NETWORK_MODE.NULL;
    }

    #endregion Start and stop
}
