using System;
using System.Collections.Generic;
using UnityEngine.Networking;

/// <summary>
/// The client side of this machine: the connection to the host (in-process for the host's own
/// player, Steam P2P for a remote player), the players the host told it about in NTClientPool,
/// and the client's part of the main load protocol: the host's steps of creating or loading a
/// world arrive here and are handed to NetworkMainLoadManager, and the save file of a loaded game
/// arrives here package by package.
/// </summary>
public class NetworkMainClient
{
    public NTClientPool NTClientPool = new NTClientPool();

    public NetworkClient NetworkClient { get; private set; }

    /// <summary>
    /// Set once the host has finished registering this client.
    /// </summary>
    public bool IsConnected { get; private set; }

    private NetworkMsgManager networkMsgManager;
    private NetworkClientManager networkClientManager;

    /// <summary>
    /// Host side: creatures of the test messages sent, in order (the message does not name them).
    /// </summary>
    private readonly Queue<int> testNTIdentityIDs = new Queue<int>();

    public void Init(NetworkMsgManager networkMsgManager, NetworkClientManager networkClientManager)
    {
        this.networkMsgManager = networkMsgManager;
        this.networkClientManager = networkClientManager;
    }

    /// <summary>
    /// Connects the host's own player to the server in this process.
    /// </summary>
    public void StartClientLocal()
    {
        StartClient(ClientScene.ConnectLocalServer());
    }

    /// <summary>
    /// Uses networkClient (already connected to the host) as this machine's client.
    /// </summary>
    public void StartClient(NetworkClient networkClient)
    {
        StopClient();
        NetworkClient = networkClient;
        NetworkClient.RegisterHandler(MsgType.Disconnect, OnClientDisconnect);
        networkMsgManager.RegisterHandlersClient(NetworkClient);
        Log.Writeln(Log.NTWORK, "Client started");
    }

    /// <summary>
    /// Closes the connection to the host and forgets the players.
    /// </summary>
    public void StopClient()
    {
        if (NetworkClient != null)
        {
            NetworkClient networkClient = NetworkClient;
            NetworkClient = null;
            networkClient.Disconnect();
            Log.Writeln(Log.NTWORK, "Client stopped");
        }
        IsConnected = false;
        NTClientPool.ResetToNull();
        testNTIdentityIDs.Clear();
    }

    public void SetConnected(bool isConnected)
    {
        IsConnected = isConnected;
    }

    public NetworkConnection GetConnectionToHost()
    {
        return NetworkClient == null ? null : NetworkClient.connection;
    }

    /// <summary>
    /// The connection to the host was lost (not closed by this side).
    /// </summary>
    private void OnClientDisconnect(NetworkMessage netMsg)
    {
        if (NetworkClient == null || netMsg.conn != NetworkClient.connection)
        {
            return;
        }
        Log.Writeln(Log.NTWORK, "Connection to the host lost");
        IsConnected = false;
        networkClientManager.TryDisconnectFromClientOpenPanel(netMsg.conn);
    }

    #region Load data

    /// <summary>
    /// Asks the host for the next package of the save file.
    /// </summary>
    public void SendNextLoadData()
    {
        networkMsgManager.SendMsgToHost(new NTMC_NextLoadData());
    }

    public void OnNTMS_LargeDataData(NTMS_LargeDataData ntMsg, NTMsgInfo msgInfo)
    {
        MainManager.NetworkMainManager.NetworkMainLoadManager.OnLoadDataReceive(ntMsg.NTS_LargeDataData);
    }

    #endregion Load data

    #region Main load protocol

    /// <summary>
    /// The host starts creating a new world: take its map settings and run the client's part.
    /// </summary>
    public void OnNTMS_NTMLMClientCreateStart(NTMS_NTMLMClientCreateStart ntMsg, NTMsgInfo msgInfo)
    {
        networkMsgManager.PrintMsgLogClient(msgInfo);
        if (!NTSettings.IsServer())
        {
            TerrainMapManager.SetFromServerNTS(ntMsg.NTS_TerrainMap, true);
        }
        MainManager.NetworkMainManager.NetworkMainLoadManager.StartCreateWorldProtocolClient();
    }

    public void OnNTMS_NTMLMClientCreateStateChange(NTMS_NTMLMClientCreateStateChange ntMsg, NTMsgInfo msgInfo)
    {
        networkMsgManager.PrintMsgLogClient(msgInfo);
        if (NTClientPool.MainNTClient != null)
        {
            NTClientPool.MainNTClient.ClientWorldCreateState = ntMsg.ClientCreateState;
        }
    }

    /// <summary>
    /// The time sync step of creating or loading a world: take the host's play time and tell the
    /// host this step is done, in the protocol that asked for it (the step's state change arrived
    /// just before).
    /// </summary>
    public void OnNTMS_SyncAlwaysTimes(NTMS_SyncAlwaysTimes ntMsg, NTMsgInfo msgInfo)
    {
        networkMsgManager.PrintMsgLogClient(msgInfo);
        NTTimeManager.NTSyncAlwaysTimesClient(ntMsg.NTTimeAlways);
        if (NTClientPool.MainNTClient.ClientWorldCreateState == NetworkMainLoadManager.CLIENT_CREATE_STATE.SYNC_TIME)
        {
            networkMsgManager.SendMsgToHost(new NTMC_NTMLMClientCreateStateChange
            {
                ClientCreateState = NetworkMainLoadManager.CLIENT_CREATE_STATE.SYNC_TIME_DONE
            });
        }
        else if (NTClientPool.MainNTClient.ClientWorldLoadState == NetworkMainLoadManager.CLIENT_LOAD_STATE.SYNC_TIME)
        {
            networkMsgManager.SendMsgToHost(new NTMC_NTMLMClientLoadStateChange
            {
                ClientLoadState = NetworkMainLoadManager.CLIENT_LOAD_STATE.SYNC_TIME_DONE
            });
        }
    }

    /// <summary>
    /// The host starts loading a saved world: a remote player takes over the id counter and the
    /// owner mapping of the save and gets ready to receive the save file; then the client's part
    /// runs.
    /// </summary>
    public void OnNTMS_NTMLMClientLoadStart(NTMS_NTMLMClientLoadStart ntMsg, NTMsgInfo msgInfo)
    {
        networkMsgManager.PrintMsgLogClient(msgInfo);
        NetworkMainLoadManager networkMainLoadManager = MainManager.NetworkMainManager.NetworkMainLoadManager;
        if (!NTSettings.IsServer())
        {
            NTIdentityManager.SetNTIdentityID_CLIENT(ntMsg.NTS_LoadNTSettings.NTIdentityID);
            NTSettings.LoadOwnerIDMapperController.LoadNetworkOwnerMappers.Clear();
            NTS_LoadOwnerIDMapper[] mappers = ntMsg.NTS_LoadOwnerIDMappers.NTS_LoadOwnerIDMappers;
            if (mappers != null)
            {
                for (int i = 0; i < mappers.Length; i++)
                {
                    NTSettings.LoadOwnerIDMapperController.LoadNetworkOwnerMappers.Add(new LoadNetworkOwnerMapper(mappers[i].LoadOwnerID, mappers[i].MappedOwnerID));
                }
            }
            networkMainLoadManager.NTLargeDataControllerLoad.SetUpReceiver(ntMsg.NTS_LargeDataHead);
        }
        networkMainLoadManager.StartLoadWorldProtocolClient();
    }

    public void OnNTMS_NTMLMClientLoadStateChange(NTMS_NTMLMClientLoadStateChange ntMsg, NTMsgInfo msgInfo)
    {
        networkMsgManager.PrintMsgLogClient(msgInfo);
        if (NTClientPool.MainNTClient != null)
        {
            NTClientPool.MainNTClient.ClientWorldLoadState = ntMsg.ClientLoadState;
        }
    }

    #endregion Main load protocol

    #region Test

    /// <summary>
    /// Host: tells every player to add (value) or remove the test attribute of the creature.
    /// </summary>
    public void SendTest(int ntIdentityID, long ntTime, bool value)
    {
        testNTIdentityIDs.Enqueue(ntIdentityID);
        networkMsgManager.SendMsgToAllClients(new NTMS_Test
        {
            NTTime = ntTime,
            Value = value,
        });
    }

    public void OnNTMS_Test(NTMS_Test ntMsg, NTMsgInfo msgInfo)
    {
        networkMsgManager.PrintMsgLogClient(msgInfo);
        if (testNTIdentityIDs.Count == 0)
        {
            Log.Writeln(Log.NTERR, "NTMS_Test: the message does not say which creature it is for");
            return;
        }
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(testNTIdentityIDs.Dequeue());
        CreatureAttributeController creatureAttributeController = Creature.TryGetCreatureAttributeController(creature);
        if (creatureAttributeController != null)
        {
            creatureAttributeController.TestClient(ntMsg);
        }
    }

    #endregion Test
}
