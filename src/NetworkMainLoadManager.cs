/*
 * Drives the multi-step handshake that takes every connected player from the lobby into a running
 * game, either by generating a new world or by loading a save file. The host runs a server
 * coroutine that broadcasts one state at a time and waits until every client in its pool reports
 * the matching done state. Each client, the host included, runs a client coroutine that waits for
 * its own state to change, does its part of the work, and reports back. For loads, the host also
 * streams the save file to remote clients in credit-controlled packages. Debounced terrain-map and
 * start-position updates in the new-game lobby, exit handling, and exception-safe coroutine
 * wrapping complete the picture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A MonoBehaviour so it can start and stop Unity coroutines. Init must be called before any
/// protocol starts, because the handlers use the stored server, client and message-manager
/// references.
/// </summary>
public class NetworkMainLoadManager : MonoBehaviour
{
    /// <summary>
    /// Used by the host-side handlers to look up the sending client's NTClient by message ID.
    /// </summary>
    public NetworkMainServer NetworkMainServer;
    /// <summary>
    /// Used by the client-side start-position handler to find the NTClient named by an update's
    /// OwnerID.
    /// </summary>
    public NetworkMainClient NetworkMainClient;

    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Starts the create countdown in UpdateNetworkMainLoadManager. When this and
    /// AreAllClientsReadyLoad are both true, create wins.
    /// </summary>
    public bool AreAllClientsReadyCreate; //server set
    /// <summary>
    /// Starts the load countdown in UpdateNetworkMainLoadManager, but only if
    /// AreAllClientsReadyCreate is false.
    /// </summary>
    public bool AreAllClientsReadyLoad; //server set
    /// <summary>
    /// Checked only while the connecting menu is open; it drives the countdown to
    /// StartConnectionMenuFinish.
    /// </summary>
    public bool AreAllClientsReadyNetwork; //server set

    /// <summary>
    /// Each protocol keeps a pair: the raw iterator and the RunThrowingIterator wrapper actually
    /// passed to StartCoroutine. KillAll stops both.
    /// </summary>
    public IEnumerator CoroutineServer;
    public IEnumerator CoroutineClient;

    public IEnumerator CoroutineServerErr;
    public IEnumerator CoroutineClientErr;

    public IEnumerator CoroutineExit;
    public IEnumerator CoroutineExitErr;

    //start time to game server
    readonly SyncTimerCoolDown syncTimerCDStartGame = new SyncTimerCoolDown(NTSettings.TIME_CLIENTS_START);

    //start world generation variables server & client
    public NTLargeDataController NTLargeDataControllerLoad = new NTLargeDataController();
    /// <summary>
    /// The host takes IDs from this controller for terrain-map and start-info broadcasts. Clients
    /// feed both message kinds through it, so the two kinds share one ID sequence.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzControllerLoad = new NTSequenzedControllerNormal();
    /// <summary>
    /// On the client, this numbers the messages it sends with its own start infos. The host keeps a
    /// separate controller of the same type per NTClient to run them.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedControllerStartInfos = new NTSequenzedControllerNormal();


    //new world terrain update
    SyncTimerCoolDown ntTimerCDUpdateTerrain = new SyncTimerCoolDown(1);
    /// <summary>
    /// On clients, this orders incoming full terrain-map updates by LastUpdateID. On the host, it
    /// only issues the IDs.
    /// </summary>
    public NTLastUpdateController ntLastUpdateControllerTerrain = new NTLastUpdateController();
    /// <summary>
    /// Public so outside code can flag a lobby terrain change. Any number of changes made before
    /// the cooldown fires go out as one broadcast.
    /// </summary>
    public bool isTerrainChanged;

    //new game start position update
    SyncTimerCoolDown ntTimerCDUpdatePosition = new SyncTimerCoolDown(0.15f);
    /// <summary>
    /// The host issues IDs from it for rebroadcast start positions. Clients run incoming updates
    /// through it.
    /// </summary>
    public NTLastUpdateController ntLastUpdateControllerPosition = new NTLastUpdateController();
    /// <summary>
    /// Set by TriggerNewGameUpdate and cleared when the update is sent. It stays true if the player
    /// changes something while an answer is still pending, so the change is sent later.
    /// </summary>
    bool isPositionChanged;
    /// <summary>
    /// Blocks further position sends until the host echoes back an update carrying this player's
    /// own OwnerID.
    /// </summary>
    bool isWaitForAnswerPosition;

    /// <summary>
    /// The same enum carries both the host's commands and the clients' done reports. Both sides
    /// compare for exact equality, so a client that has moved past a value no longer matches it.
    /// </summary>
    public enum CLIENT_CREATE_STATE
    {
        NULL, //no state
        START_DATA_CLIENT_WAITING_DONE, //server finished waiting for clients sending start datas
        START_DATA_CLIENTS_SEND_DONE, //client finished sending start datas to server, after server triggerd
        SYNC_TIME, //server starts to sync times with all clients
        SYNC_TIME_DONE, //client finished the time sync
        LOAD_WORLD, //server starts all clients to load world
        LOAD_WORLD_DONE, //client finished to load world
        INIT_START_VALUES, //server starts all clients init start values
        INIT_START_VALUES_DONE, //client finished init start values
        START_GAME, //server starts the game when all clients are ready
        START_GAME_DONE, //client started game
    }

    /// <summary>
    /// This mirrors CLIENT_CREATE_STATE for the save-file path, with extra steps for start
    /// parameters and transferring the file.
    /// </summary>
    public enum CLIENT_LOAD_STATE
    {
        NULL, //no state
        SYNC_START_PARAMS, //server starts all clients sync start parameter
        SYNC_START_PARAMS_DONE, //client finished sync start params
        SYNC_TIME, //server starts all clients sync time
        SYNC_TIME_DONE, //client finished the time sync
        SEND_LOAD_FILE, //server starts sending the load file
        SEND_LOAD_FILE_DONE, //client finished to send whole load file
        LOAD_WORLD, //server starts all clients to load world
        LOAD_WORLD_DONE, //client finished to load world
        INIT_START_VALUES, //server starts all clients init start values
        INIT_START_VALUES_DONE, //client finished init start values
        START_GAME, //server starts the game when all clients are ready
        START_GAME_DONE, //client started game
    }

    /// <summary>
    /// Only the large-data controller is reset here; ResetToNull clears the remaining flags and
    /// controllers.
    /// </summary>
    public void Init(NetworkMainServer networkMainServer, NetworkMainClient networkMainClient,
                     NetworkMsgManager networkMsgManager)
    {
        NetworkMainServer = networkMainServer;
        NetworkMainClient = networkMainClient;
        NetworkMsgManager = networkMsgManager;

        NTLargeDataControllerLoad.ResetToNull();
    }

    /// <summary>
    /// Clears all ready flags and every sequencing and update controller, so a later session starts
    /// with fresh ID counters and no pending lobby updates.
    /// </summary>
    public void ResetToNull()
    {
        AreAllClientsReadyCreate = false;
        AreAllClientsReadyLoad = false;
        AreAllClientsReadyNetwork = false;
        NTLargeDataControllerLoad.ResetToNull();
        NTSequenzControllerLoad.ResetToNull();
        NTSequenzedControllerStartInfos.ResetToNull();
        ResetNewWorldTerrainUpdatesToNull();
    }

    /// <summary>
    /// Lobby terrain and position updates are processed first, so they still run while the network
    /// is blocked by a disconnect. Everything after the disconnect check is the countdown that
    /// starts a session.
    /// </summary>
    public void UpdateNetworkMainLoadManager()
    {
        if (NTSettings.IsAnyConnected())
        {
            UpdateTerrainMapUpdates();
            UpdateStartPositionUpdates();
        }

        // While blocked, none of the countdowns advance or reset. Each keeps its current value.
        if (NTSettings.IS_NETWORK_BLOCKED_BY_DISCONNECT)
        {
            return;
        }

        // In the connecting menu, the only job is the all-ready countdown. Returning here keeps
        // the create/load branch below from also firing.
        if (NTSettings.IS_IN_CONNECTING_MENU && NTSettings.IsAnyConnected())
        {
            //checking if everyone is ready
            if (AreAllClientsReadyNetwork)
            {
                // The start countdown advances only while the network ready flag holds. Any frame
                // without it resets the timer with SetMin at the else branch.
                syncTimerCDStartGame.UpdateAsync();
                // CheckWithReset fires once per elapsed period, and the flag is expected to change
                // afterward, so StartConnectionMenuFinish runs once.
                if (syncTimerCDStartGame.CheckWithReset())
                {
                    //loading start game server, calling only one time
                    MainManager.NetworkMainManager.NetworkClientManager.StartConnectionMenuFinish();
                }
            }
            else
            {
                syncTimerCDStartGame.SetMin();
            }

            return;
        }

        //checking if everyone is ready
        if ((AreAllClientsReadyCreate || AreAllClientsReadyLoad) && !NTSettings.IS_LOADING_GAME_SERVER &&
            !NTSettings.IS_SCENE_LOADED)
        {
            // IS_LOADING_GAME_SERVER is set by the Start...ProtocolServer methods, and
            // IS_SCENE_LOADED by the client coroutines. This keeps a second protocol from starting
            // while one is running or after the game is live.
            syncTimerCDStartGame.UpdateAsync();
            if (syncTimerCDStartGame.CheckWithReset())
            {
                // The choice is recorded before TryStartHostSinglePlayer runs, so the branch taken
                // below depends only on the flags as they were when the timer fired.
                bool isCreate = AreAllClientsReadyCreate;

                //network is blocked send rollback to single player host
                if (NTSettings.IsSinglePlayer())
                {
                    // If starting the single-player host leaves the network blocked, the timer is
                    // reset and the frame ends without starting a protocol. The countdown runs
                    // again next frame if the flags still hold.
                    MainManager.NetworkMainManager.TryStartHostSinglePlayer();
                    if (NTSettings.IS_NETWORK_BLOCKED_BY_DISCONNECT)
                    {
                        syncTimerCDStartGame.SetMin();
                        return;
                    }
                }

                // Create takes priority: with both ready flags set, only the create protocol
                // starts.
                if (isCreate)
                    StartCreateWorldProtocolServer();
                else
                    StartLoadWorldProtocolServer();
            }
        }
        else
        {
            syncTimerCDStartGame.SetMin();
        }
    }

    #region single player toggle buttons

    /// <summary>
    /// Toggles rather than sets, so each button press flips the state. Both ready panels are
    /// refreshed because either one may be the panel on screen.
    /// </summary>
    public void ChangeReadyCreateSinglePlayer()
    {
        AreAllClientsReadyCreate = !AreAllClientsReadyCreate;
        MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameReadyPanelScript.UpdateFromNTClients();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.UISaveLoadReadyPanelScript.UpdateFromNTClients();
    }

    public void ChangeReadyLoadSinglePlayer()
    {
        AreAllClientsReadyLoad = !AreAllClientsReadyLoad;
        MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameReadyPanelScript.UpdateFromNTClients();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.UISaveLoadReadyPanelScript.UpdateFromNTClients();
    }

    #endregion


    #region start create world

    /// <summary>
    /// Sets the server loading flag before the coroutine's first step, which stops
    /// UpdateNetworkMainLoadManager from triggering again. Server errors share
    /// StartFailProtocalClient, which force-exits the game.
    /// </summary>
    public void StartCreateWorldProtocolServer()
    {
        NTSettings.IS_LOADING_GAME_SERVER = true;
        CoroutineServer = CreateWorldServer();
        CoroutineServerErr = RunThrowingIterator(CoroutineServer, StartFailProtocalClient);
        StartCoroutine(CoroutineServerErr);
    }

    /// <summary>
    /// Each phase is one broadcast followed by a frame-by-frame wait until
    /// CheckAllClientCreateStates sees every client in the server pool, the host's own client
    /// included, at the done value.
    /// </summary>
    public IEnumerator CreateWorldServer()
    {
        // Clears each client's create and load state and its load-file index. Without this, a
        // state left from an earlier session could satisfy a wait at once.
        ResetAllClientCreateStatesServer();

        //stating to sync start data from clients
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientCreateStart
        { NTS_TerrainMap = TerrainMapManager.ConvertToNTS() });

        // A client reaches START_DATA_CLIENT_WAITING_DONE in OnNTMC_LoadSendStartInfosAction, when
        // its message flagged IsFinished is processed.
        while (!CheckAllClientCreateStates(CLIENT_CREATE_STATE.START_DATA_CLIENT_WAITING_DONE))
            yield return null;

        // Broadcasts every client's collected start data to all clients. Clients answer with
        // START_DATA_CLIENTS_SEND_DONE after an IsFinished message arrives.
        SendWorldCreateStartInfosServer();

        while (!CheckAllClientCreateStates(CLIENT_CREATE_STATE.START_DATA_CLIENTS_SEND_DONE))
            yield return null;

        //start sync times
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientCreateStateChange
        { ClientCreateState = CLIENT_CREATE_STATE.SYNC_TIME });

        // Time sync starts right after the SYNC_TIME broadcast. The wait below then depends on
        // every client reporting SYNC_TIME_DONE.
        NTTimeManager.NTSyncAlwaysTimesServerStart();

        while (!CheckAllClientCreateStates(CLIENT_CREATE_STATE.SYNC_TIME_DONE))
            yield return null;

        //start create world
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientCreateStateChange
        { ClientCreateState = CLIENT_CREATE_STATE.LOAD_WORLD });

        while (!CheckAllClientCreateStates(CLIENT_CREATE_STATE.LOAD_WORLD_DONE))
            yield return null;

        //start init start values
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientCreateStateChange
        { ClientCreateState = CLIENT_CREATE_STATE.INIT_START_VALUES });

        while (!CheckAllClientCreateStates(CLIENT_CREATE_STATE.INIT_START_VALUES_DONE))
            yield return null;

        //start start values
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientCreateStateChange
        { ClientCreateState = CLIENT_CREATE_STATE.START_GAME });

        while (!CheckAllClientCreateStates(CLIENT_CREATE_STATE.START_GAME_DONE))
            yield return null;

        // Clearing the flag after the last wait lets UpdateTerrainMapUpdates and the start
        // countdown consider running again, provided the scene flag allows it.
        NTSettings.IS_LOADING_GAME_SERVER = false;
    }

    /// <summary>
    /// Returns true for an empty pool. Every client is checked with no early exit; one mismatch is
    /// enough to make the result false.
    /// </summary>
    bool CheckAllClientCreateStates(CLIENT_CREATE_STATE clientCreateState)
    {
        bool allDone = true;
        foreach (var item in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
            if (item.Value.ClientWorldCreateState != clientCreateState)
                allDone = false;
        return allDone;
    }

    /// <summary>
    /// Clearing LoadFileSendIndex matters for loads: SendFirstLoadFiles and SendLoadDatas count
    /// packages up from this index.
    /// </summary>
    void ResetAllClientCreateStatesServer()
    {
        foreach (var item in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
        {
            item.Value.ClientWorldCreateState = CLIENT_CREATE_STATE.NULL;
            item.Value.ClientWorldLoadState = CLIENT_LOAD_STATE.NULL;
            // The index counts packages already sent to this client and also serves as the next
            // package number to send.
            item.Value.LoadFileSendIndex = 0;
        }
    }

    /// <summary>
    /// Runs on every participant, the host included. On failure, StartFailProtocalClient logs the
    /// error and force-exits the game.
    /// </summary>
    public void StartCreateWorldProtocolClient()
    {
        NTSettings.IS_LOADING_GAME_CLIENT = true;
        CoroutineClient = CreateWorldClient();
        CoroutineClientErr = RunThrowingIterator(CoroutineClient, StartFailProtocalClient);
        StartCoroutine(CoroutineClientErr);
    }

    public IEnumerator CreateWorldClient()
    {
        // Clears any exit marker left from a previous session before loading starts.
        NTSettings.IS_SCENE_EXIT = false;

        MainManager.UIManager.UILoadingScreenPanelScript.SetUpLoadBorders(0, 1f);
        // The local client's create state is reset before any waits begin, so a command left from
        // an earlier run cannot satisfy CheckMyClientCreateState.
        MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.MainNTClient.ClientWorldCreateState =
            CLIENT_CREATE_STATE.NULL;
        // The UI is blocked for the whole load and unblocked only just before the scene is marked
        // loaded.
        MainManager.UIManager.BlockUI(true);
        InitStartValues();
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Initializing...", 0f);
        Log.Writeln(Log.INFO, "CreateWorld: Start");
        // This yield waits until the loading screen reaches its LOADINIG state, through the
        // StartLoadScreen helper.
        yield return StartLoadScreen();
        MainManager.UIManager.UINetworkReadyInfoPanelScript.SetNull();
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateRotation = true;
        MainManager.UIManager.UILoadingScreenPanelScript.SetLoadBarColor(true);
        // The SYNC_TIME_DONE report is sent to the host before the start infos. On the host, the
        // client's state is overwritten later by START_DATA_CLIENT_WAITING_DONE once its
        // IsFinished start-info message is processed.
        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientCreateStateChange
        { ClientCreateState = CLIENT_CREATE_STATE.SYNC_TIME_DONE });

        SendWorldCreateStartInfosClient();

        //set all data to start info
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Sync Start Values");
        Log.Writeln(Log.INFO, "CreateWorld: SyncStartValues");
        // The host broadcasts SYNC_TIME only after every client has received all start infos, so
        // passing this wait means the data collected by the OnNTMS_LoadSendStartInfosAction calls
        // is complete.
        while (!CheckMyClientCreateState(CLIENT_CREATE_STATE.SYNC_TIME))
            yield return null;

        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Sync Timers");
        Log.Writeln(Log.INFO, "CreateWorld: SyncTimers");
        while (!CheckMyClientCreateState(CLIENT_CREATE_STATE.LOAD_WORLD))
            yield return null;

        //create new world
        Log.Writeln(Log.INFO, "CreateWorld: CreateWorld");
        // Unity's random generator is seeded with the shared map seed before any manager
        // initialization or world generation, so every participant starts generation from the same
        // seed.
        UnityEngine.Random.InitState(TerrainMapManager.RANDOMSEED);
        TRandom.ResetDebugCounter();
        // Identity space is sized from the terrain map's width and height, with a fixed middle
        // dimension.
        NTIdentityManager.ReInit(new Vector3Int(TerrainMapManager.TerrainMap.Width, 64,
            TerrainMapManager.TerrainMap.Height));
        NTTimeManager.ReInitNTTimeManager(360000, 0);
        // Managers must be initialized before ScienceManager.InitCreate and ReInitScienceIDs,
        // which unlock each owner's start sciences.
        MainManager.InitManagers(TerrainMapManager.RANDOMSEED);
        MainManager.ScienceManager.InitCreate();
        ReInitScienceIDs();
        // CreateWorld is yielded as an IEnumerator, so RunThrowingIterator runs it inline, and any
        // exception inside it reaches the failure callback.
        yield return MainManager.TerrainManager.CreateWorld();
        MainManager.NetworkMainManager.NetworkPlayerManager.CreateNTPlayers();

        if (NTSettings.IsSinglePlayer())
            MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Finishing last parts");
        else
            MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Waiting for other players loading");

        // The flag stays set across the LOAD_WORLD_DONE report and the wait for INIT_START_VALUES,
        // and is cleared right after that wait.
        NTSettings.IS_LOADING_ITEMS = true;    //blocking chunk updates
        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientCreateStateChange
        {
            ClientCreateState = CLIENT_CREATE_STATE.LOAD_WORLD_DONE
        });

        Log.Writeln(Log.INFO, "CreateWorld: WaitForStartValues");
        while (!CheckMyClientCreateState(CLIENT_CREATE_STATE.INIT_START_VALUES))
            yield return null;
        Log.Writeln(Log.INFO, "CreateWorld: InitStartValues");

        NTSettings.IS_LOADING_ITEMS = false;   //deactivate blocking chunk updates

        //Finish Loading
        MainManager.FinishLoading();

        // Spawning and camera creation need the main player. This loop waits one frame at a time
        // after FinishLoading until the player exists, and never times out.
        while (MainManager.MainPlayer == null)
            yield return null;
        TerrainMapManager.CreateMainCamera();

        //init start stuff
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Spawn colonists & items");
        // Items and NPCs for every owner are spawned from NpcMainManager.ClientStartInfos, which
        // was filled from the host's broadcasts.
        SpawnStartThingsClient();
        AIPlayerManager.ReInitAfterNewGame();
        AIPlayerManager.SendSetColonyName(MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.ColonyName);
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Finished");

        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientCreateStateChange
        {
            ClientCreateState = CLIENT_CREATE_STATE.INIT_START_VALUES_DONE
        });

        Log.Writeln(Log.INFO, "CreateWorld: Warmup Shaders");
        // Shader warmup and one extra frame happen after INIT_START_VALUES_DONE is reported, while
        // the host waits for the other clients.
        Shader.WarmupAllShaders();
        yield return null;

        Log.Writeln(Log.INFO, "CreateWorld: WaitingForStart");
        // START_GAME arrives only after every client has reported INIT_START_VALUES_DONE, so all
        // participants pass this point together.
        while (!CheckMyClientCreateState(CLIENT_CREATE_STATE.START_GAME))
            yield return null;

        Log.Writeln(Log.INFO, "CreateWorld: Start");
        TransparentLayerManager.Clear();
        TransparentLayerManager.SetCaveTransparentLayer(TransparentLayerManager.CAVE_TRANSPARENT_LAYER_MAX);
        MainManager.InitManagersAfter();
        NpcTraitManager.MakeNpcActionAfterNewWorldCreated(NTTimeManager.NTTimeGame);
        ItemExplorationManager.UpdateUIs();
        // Collecting and then waiting for finalizers right before the loading screen fades keeps
        // collection pauses out of the first frames of play.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        MainManager.UIManager.UITopMainPanelScript.ActivateTutorialPanelOnStart();
        MainManager.UIManager.ResetAfterGameStarted();
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateRotation = false;
        yield return FinishLoadScreen();
        MainManager.UIManager.BlockUI(false);

        // Setting the scene-loaded flag first lets the host's start countdown and terrain-update
        // branches treat the session as live. Only then is START_GAME_DONE reported, which ends
        // the host's server coroutine.
        NTSettings.IS_SCENE_LOADED = true;
        MainManager.WeatherManager.BackroundMusicManager.StartOnGameStarts();
        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientCreateStateChange
        {
            ClientCreateState = CLIENT_CREATE_STATE.START_GAME_DONE
        });

        NTSettings.IS_LOADING_GAME_CLIENT = false;
    }

    /// <summary>
    /// Exact comparison against the state the host last set for this client through a state-change
    /// message.
    /// </summary>
    public bool CheckMyClientCreateState(CLIENT_CREATE_STATE clientCreateState)
    {
        return MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.MainNTClient.ClientWorldCreateState ==
               clientCreateState;
    }


    #endregion

    #region start load world

    /// <summary>
    /// Same wrapper setup as the create protocol. An exception raised in the host's file transfer
    /// or save load also ends in ForceExitGame.
    /// </summary>
    public void StartLoadWorldProtocolServer()
    {
        NTSettings.IS_LOADING_GAME_SERVER = true;
        CoroutineServer = LoadWorldServer();
        CoroutineServerErr = RunThrowingIterator(CoroutineServer, StartFailProtocalClient);
        StartCoroutine(CoroutineServerErr);
    }

    /// <summary>
    /// Mirrors CreateWorldServer with extra phases: start parameters, then streaming the save file
    /// to every remote client.
    /// </summary>
    public IEnumerator LoadWorldServer()
    {
        MainManager.UIManager.UILoadingScreenPanelScript.SetUpLoadBorders(0, 1f);
        ResetAllClientCreateStatesServer();

        //stating to sync start data from clients
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientLoadStart
        {
            NTS_LoadNTSettings = new NTS_LoadNTSettings { NTIdentityID = SaveAndLoadManager.CurrentSaveFileInfo.SaveHead.SaveNTSettings.NTIdentityID },
            NTS_LargeDataHead = NTLargeDataControllerLoad.CreateHead((int)SaveAndLoadManager.CurrentSaveFileInfo.SaveHead.FileSizeC),
            NTS_LoadOwnerIDMappers = CreateNTSLoadOwnerIDMappers()
        });

        // Clients send SYNC_START_PARAMS_DONE as soon as their loading screen is up.
        while (!CheckAllClientLoadStates(CLIENT_LOAD_STATE.SYNC_START_PARAMS_DONE))
            yield return null;

        //start sync times
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.SYNC_TIME });

        NTTimeManager.NTSyncAlwaysTimesServerStart();

        while (!CheckAllClientLoadStates(CLIENT_LOAD_STATE.SYNC_TIME_DONE))
        {
            yield return null;
        }

        //Send Load File
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.SEND_LOAD_FILE });

        // The raw save bytes are loaded for sending, then the host loads its own copy with
        // LoadSaveFile. The host's client coroutine skips receiving because it is the server.
        byte[] data = SaveAndLoadManager.LoadSaveFileAsData();
        NTLargeDataControllerLoad.SetUpSender(data);
        // Primes each remote client with ten packages before the credit-based loop takes over.
        SendFirstLoadFiles();

        //Load save game SERVER & SINGLEPLAYER
        SaveAndLoadManager.LoadSaveFile();

        bool sendFinished = false;
        int factorInt;
        // Each frame sends at most one package per remote client. It then measures progress as the
        // minimum send factor across remote clients and shows it as a percentage.
        while (!sendFinished)
        {
            // The factor starts at 1 each frame. With no remote clients, CheckLoadFiles leaves it
            // at 1 and returns true, so the loop ends after one pass.
            float factor = 1;
            SendLoadDatas();
            sendFinished = CheckLoadFiles(ref factor);

            // Truncates instead of rounding: a minimum factor of 0.437 is shown as 43%.
            factorInt = (int)(factor * 100);
            MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Send load file " +
                factorInt + "%", factor);
            yield return null;
        }
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Send load file finished - waiting for other players receiving", 1);
        // This wait also covers the host's own client, which reports SEND_LOAD_FILE_DONE without
        // receiving anything.
        while (!CheckAllClientLoadStates(CLIENT_LOAD_STATE.SEND_LOAD_FILE_DONE))
            yield return null;

        //start world from load
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.LOAD_WORLD });

        while (!CheckAllClientLoadStates(CLIENT_LOAD_STATE.LOAD_WORLD_DONE))
            yield return null;

        //start init start values
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.INIT_START_VALUES });

        while (!CheckAllClientLoadStates(CLIENT_LOAD_STATE.INIT_START_VALUES_DONE))
            yield return null;

        //start start values
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.START_GAME });

        while (!CheckAllClientLoadStates(CLIENT_LOAD_STATE.START_GAME_DONE))
            yield return null;

        NTSettings.IS_LOADING_GAME_SERVER = false;
    }

    /// <summary>
    /// Sends packages 0 to 9 to every remote client and leaves each LoadFileSendIndex at 10. The
    /// host's own client is skipped because it already has the data.
    /// </summary>
    public void SendFirstLoadFiles()
    {
        foreach (var item in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
        {
            if (item.Value != MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.MainNTClient)
            {
                // Sends without checking IsPackageToSend, so a file with fewer than ten packages
                // still gets ten SendData calls.
                for (int i = 0; i < 10; i++)
                {
                    NTLargeDataControllerLoad.SendData(item.Value.LoadFileSendIndex, item.Value.NetworkConnection);
                    item.Value.LoadFileSendIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Adds one send credit to the client whose ID matches. SendLoadDatas spends one credit per
    /// package. An unknown ID changes nothing.
    /// </summary>
    public void OnNextLoadData(int clientID)
    {
        foreach (var item in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
        {
            if (item.Value.ID == clientID)
                item.Value.LoadRequiredCount++;
        }
    }

    /// <summary>
    /// Per remote client, per frame: a client in a pause only counts down its pause. Otherwise one
    /// credit is spent, and if a package is left, it is sent and the index advances.
    /// </summary>
    void SendLoadDatas()
    {
        foreach (var item in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
        {
            if (item.Value != MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.MainNTClient)
            {
                // The pause is logged on every frame it lasts. Credits that arrive during the
                // pause add up and are spent one per frame once it ends.
                if (item.Value.LoadWaitFrames != 0)
                {
                    Log.Writeln("InWaitFrames " + item.Value.LoadWaitFrames);
                    item.Value.LoadWaitFrames--;
                    continue;
                }
                if (item.Value.LoadRequiredCount != 0)
                {
                    // A credit is used up even if every package has already been sent. Requests
                    // that arrive after the last package are absorbed this way.
                    item.Value.LoadRequiredCount--;

                    if (NTLargeDataControllerLoad.IsPackageToSend(item.Value.LoadFileSendIndex))
                    {
                        NTLargeDataControllerLoad.SendData(item.Value.LoadFileSendIndex, item.Value.NetworkConnection);
                        item.Value.LoadFileSendIndex++;

                        // After every 150th package the client pauses for 45 frames. For example,
                        // when the index goes from 149 to 150, the next 45 calls only decrement
                        // LoadWaitFrames.
                        if (item.Value.LoadFileSendIndex != 0 &&
                           (item.Value.LoadFileSendIndex % 150) == 0)
                        {
                            item.Value.LoadWaitFrames = 45;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns whether every remote client has reported SEND_LOAD_FILE_DONE. It also lowers factor
    /// to the slowest client's send progress, so the percentage reflects the client furthest
    /// behind.
    /// </summary>
    bool CheckLoadFiles(ref float factor)
    {
        bool allDone = true;
        foreach (var item in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
        {
            if (item.Value != MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.MainNTClient)
            {
                if (item.Value.ClientWorldLoadState != CLIENT_LOAD_STATE.SEND_LOAD_FILE_DONE)
                    allDone = false;

                // Progress comes from the host's send index, not from what the client confirmed,
                // so 100% can show before clients report done.
                float factorTemp = NTLargeDataControllerLoad.GetSendFactor(item.Value.LoadFileSendIndex);
                if (factorTemp < factor)
                    factor = factorTemp;
            }
        }

        return allDone;
    }
    /// <summary>
    /// Builds one mapper per saved player, copying each LoadOwnerID to MappedOwnerID pair by index
    /// from the settings controller. That controller must hold at least as many entries as the save
    /// has players.
    /// </summary>
    NTS_LoadOwnerIDMappersB CreateNTSLoadOwnerIDMappers()
    {
        var ntsOwnerMap = new NTS_LoadOwnerIDMappersB();
        ntsOwnerMap.NTS_LoadOwnerIDMappers = new NTS_LoadOwnerIDMapper[SaveAndLoadManager.CurrentSaveFileInfo.SaveHead.SaveNTPlayers.Length];

        for (int i = 0; i < SaveAndLoadManager.CurrentSaveFileInfo.SaveHead.SaveNTPlayers.Length; i++)
        {
            ntsOwnerMap.NTS_LoadOwnerIDMappers[i].LoadOwnerID = NTSettings.LoadOwnerIDMapperController.LoadNetworkOwnerMappers[i].LoadOwnerID;
            ntsOwnerMap.NTS_LoadOwnerIDMappers[i].MappedOwnerID = NTSettings.LoadOwnerIDMapperController.LoadNetworkOwnerMappers[i].MappedOwnerID;
        }

        return ntsOwnerMap;
    }

    /// <summary>
    /// Checks every client in the pool, the host's own client included. It returns true for an
    /// empty pool.
    /// </summary>
    bool CheckAllClientLoadStates(CLIENT_LOAD_STATE clientLoadState)
    {
        bool allDone = true;
        foreach (var item in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
        {
            if (item.Value.ClientWorldLoadState != clientLoadState)
                allDone = false;
        }
        return allDone;
    }

    /// <summary>
    /// Same client-side wrapper as the create path. A failure at any load step ends in
    /// ForceExitGame.
    /// </summary>
    public void StartLoadWorldProtocolClient()
    {
        NTSettings.IS_LOADING_GAME_CLIENT = true;
        CoroutineClient = LoadWorldClient();
        CoroutineClientErr = RunThrowingIterator(CoroutineClient, StartFailProtocalClient);
        StartCoroutine(CoroutineClientErr);
    }

    /// <summary>
    /// Client half of the load protocol, run by every participant. Only non-host clients receive
    /// the file. Everyone then rebuilds the world from SaveAndLoadManager.CurrentSaveData in the
    /// same order.
    /// </summary>
    public IEnumerator LoadWorldClient()
    {
        NTSettings.IS_SCENE_EXIT = false;
        NTSettings.ResetLoading();
        // Resetting the local load state prevents a command left from an earlier session from
        // satisfying the first wait.
        MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.MainNTClient.ClientWorldLoadState =
            CLIENT_LOAD_STATE.NULL;

        MainManager.UIManager.BlockUI(true);
        InitStartValues();
        MainManager.UIManager.UILoadingScreenPanelScript.SetUpLoadBorders(0, 1f);
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Initializing...", 0f);
        yield return StartLoadScreen();
        MainManager.UIManager.UINetworkReadyInfoPanelScript.SetNull();
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateRotation = true;
        MainManager.UIManager.UILoadingScreenPanelScript.SetLoadBarColor(false);
        // Reported right after the loading screen is up. The start parameters themselves arrive
        // with NTMS_NTMLMClientLoadStart, which is handled outside this coroutine.
        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.SYNC_START_PARAMS_DONE });

        while (!CheckMyClientLoadState(CLIENT_LOAD_STATE.SYNC_TIME))
            yield return null;

        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Sync Timers", 0f);
        // Packages can start arriving as soon as the host broadcasts SEND_LOAD_FILE.
        // OnLoadDataReceive stores them no matter where this coroutine is waiting.
        while (!CheckMyClientLoadState(CLIENT_LOAD_STATE.SEND_LOAD_FILE))
            yield return null;

        //load save game CLIENT
        if (!NTSettings.IsServer())
        {
            float factor;
            int factorInt;
            // The loop waits frame by frame until every package is in. The counter shows the
            // number of the package expected next, which is why it adds 1 to PackagesReceived.
            while (!NTLargeDataControllerLoad.IsDone())
            {
                factor = NTLargeDataControllerLoad.GetReceivedFactor();
                factorInt = (int)(factor * 100);
                MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Receive load file [" +
                    (NTLargeDataControllerLoad.PackagesReceived + 1) + "/" + NTLargeDataControllerLoad.PackageCount +"] " + 
                    factorInt + "%", factor);
                yield return null;
            }

            MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Waiting for other players receiving", 1);
            yield return null;
            // The assembled byte buffer is deserialized only after the progress text changes and
            // one frame has passed, so the message is drawn before the possibly long load.
            SaveAndLoadManager.LoadFromData(NTLargeDataControllerLoad.Data);
        }

        // The host reaches this line without receiving anything, because it already loaded the
        // save in LoadWorldServer.
        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.SEND_LOAD_FILE_DONE });

        while (!CheckMyClientLoadState(CLIENT_LOAD_STATE.LOAD_WORLD))
            yield return null;
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Load world...");
        yield return null;
        MainManager.UIManager.UILoadingScreenPanelScript.SetLoadBarColor(true);
        // Identity and time managers are restored from the save before InitManagers and terrain
        // loading, which run after them.
        NTIdentityManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.TerrainBlocksSize);
        NTTimeManager.ReInitNTTimeManager(SaveAndLoadManager.CurrentSaveData.SaveGeneralProperties.NTTimeGame,
            SaveAndLoadManager.CurrentSaveData.SaveGeneralProperties.NTTimePlayed);
        MainManager.InitManagers(TerrainMapManager.RANDOMSEED);

        // The terrain coroutine is yielded inline, so exceptions inside it reach the failure
        // callback. The saved world state is applied on top of that terrain.
        yield return MainManager.TerrainManager.LoadWorld();
        LoadFunctions.LoadWorld(SaveAndLoadManager.CurrentSaveData);

        // Terrain chunks are rebuilt here, and again after the after-load actions that follow the
        // main player.
        TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();

        MainManager.NetworkMainManager.NetworkPlayerManager.CreateNTPlayers();

        MainManager.UIManager.ResetAfterLoadGame();

        if (NTSettings.IsSinglePlayer())
            MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Finishing last parts");
        else
            MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Waiting for other players loading");

        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.LOAD_WORLD_DONE });
        // Everything below needs the main player, which exists only after FinishLoading. These
        // steps therefore come after INIT_START_VALUES rather than inside LOAD_WORLD.
        while (!CheckMyClientLoadState(CLIENT_LOAD_STATE.INIT_START_VALUES))
            yield return null;

        //Finish Loading
        MainManager.FinishLoading();

        while (MainManager.MainPlayer == null)
            yield return null;
        TerrainMapManager.CreateMainCamera();

        LoadFunctions.LoadScienceSystem(SaveAndLoadManager.CurrentSaveData);

        // Player containers are restored onto MainManager.MainPlayer, which is why the wait loop
        // above must finish first.
        LoadFunctions.LoadSavePlayerContainers(SaveAndLoadManager.CurrentSaveData, MainManager.MainPlayer);

        LoadFunctions.LoadWorldAfterMainPlayer(SaveAndLoadManager.CurrentSaveData);

        LoadFunctions.LoadSaveGeneralPropertiesAfterAll(SaveAndLoadManager.CurrentSaveData);

        //Do after load actions
        AIPlayerManager.ReInitAfterLoad();

        // Runs after AI reinitialization and before the second chunk rebuild.
        AfterLoadAction();
        TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();

        GC.Collect();
        GC.WaitForPendingFinalizers();

        Log.Writeln(Log.INFO, "CreateWorld: Warmup Shaders");
        Shader.WarmupAllShaders();
        yield return null;

        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Finished");
        // Reported after shader warmup. The host then sends START_GAME once every client has
        // reported INIT_START_VALUES_DONE.
        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.INIT_START_VALUES_DONE });
        while (!CheckMyClientLoadState(CLIENT_LOAD_STATE.START_GAME))
            yield return null;

        // Same start sequence as the create path, except the tutorial panel is cleared and AI
        // difficulty is restored from the save.
        MainManager.InitManagersAfter();

        MainManager.UIManager.UITutorialPanelScript.SetNull();
        MainManager.UIManager.ResetAfterGameStarted();
        ItemExplorationManager.UpdateUIs();
        AIDifficultyManager.ReInitAfterLoad();
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateRotation = false;
        yield return FinishLoadScreen();
        MainManager.UIManager.BlockUI(false);

        NTSettings.IS_SCENE_LOADED = true;
        MainManager.WeatherManager.BackroundMusicManager.StartOnGameStarts();

        // Reported after IS_SCENE_LOADED is set. It completes the host's last wait and clears its
        // server loading flag.
        NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientLoadStateChange
        { ClientLoadState = CLIENT_LOAD_STATE.START_GAME_DONE });

        NTSettings.IS_LOADING_GAME_CLIENT = false;
    }

    void AfterLoadAction()
    {
        MainManager.ScienceManager.ReInitUI(NTSettings.MAIN_OWNER_ID);
    }

    /// <summary>
    /// Called for each incoming package. After storing it, the client asks the host for more only
    /// while the controller is waiting for a package. Each request, turned into a credit by
    /// OnNextLoadData, lets SendLoadDatas send one more package.
    /// </summary>
    public void OnLoadDataReceive(NTS_LargeDataData nts)
    {
        Log.Writeln("Got data [" +
        (NTLargeDataControllerLoad.PackagesReceived + 1) + "/" + NTLargeDataControllerLoad.PackageCount + "]");
        NTLargeDataControllerLoad.ReceiveData(nts);
        if (NTLargeDataControllerLoad.IsWaitingForRecievePackage())
        {
            MainManager.NetworkMainManager.NetworkMainClient.SendNextLoadData();
        }
    }

    public bool CheckMyClientLoadState(CLIENT_LOAD_STATE clientLoadState)
    {
        return MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.MainNTClient.ClientWorldLoadState ==
               clientLoadState;
    }

    #endregion

    #region exit game

    /// <summary>
    /// Uses StartFailProtocalExit, which rethrows after logging, instead of force-exiting. A
    /// failure here is treated as fatal and not as an exit to retry.
    /// </summary>
    public void StartExitCoroutine()
    {
        CoroutineExit = ExitGame();
        CoroutineExitErr = RunThrowingIterator(CoroutineExit, StartFailProtocalExit);
        StartCoroutine(CoroutineExitErr);
    }

    /// <summary>
    /// The scene flag is cleared first, so the host-side updates and countdown stop treating a game
    /// as running while it is torn down.
    /// </summary>
    public IEnumerator ExitGame()
    {
        NTSettings.IS_SCENE_LOADED = false;
        NTSettings.IS_SCENE_EXIT = true;
        MainManager.UIManager.BlockUI(true);
        yield return StartExitScreen();
        // The world is destroyed while the exit screen covers the view. The main menu is restored
        // before the screen is removed.
        yield return DestroyWorld();
        AudioManager.StartBGMusicMainMenu();
        MainManager.UIManager.SetUIMode(UIManager.UIMODE.MAIN);
        MainManager.UIManager.UIMainPanelScript.SetMainMenuMode(UIMainPanelScript.MAIN_MENU_MODE.MAIN_MENU);
        yield return FinishExitScreen();
        MainManager.UIManager.BlockUI(false);
        NTSettings.IS_SCENE_EXIT = false;
    }

    /// <summary>
    /// Resets the UI to its start layout and main mode. Both client coroutines call it before
    /// showing the loading screen.
    /// </summary>
    public void InitStartValues()
    {
        MainManager.UIManager.SetUIMode(UIManager.UIMODE.MAIN);
        MainManager.UIManager.ResetToStart();
    }

    /// <summary>
    /// DestroyWorld is yielded as an IEnumerator, so RunThrowingIterator drives it inline. A
    /// collection pass and one more frame follow before the exit continues.
    /// </summary>
    public IEnumerator DestroyWorld()
    {
        Log.Writeln(Log.INFO, "DestroyWorld");
        MainManager.UIManager.UIMainPanelScript.SetMain();
        yield return MainManager.DestroyWorld();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        yield return null;
    }
    #endregion

    #region load/exit screen

    /// <summary>
    /// Waits one frame before starting the screen, then waits until its state reaches LOADINIG. If
    /// that state never comes, the caller waits forever.
    /// </summary>
    public IEnumerator StartLoadScreen()
    {
        yield return null;
        MainManager.UIManager.UILoadingScreenPanelScript.StartLoadScreen();
        while (MainManager.UIManager.UILoadingScreenPanelScript.LoadState !=
               UILoadingScreenPanelScript.LOAD_STATE.LOADINIG)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Waits until the fade-out is done and the screen is back at NULL before the caller unblocks
    /// the UI.
    /// </summary>
    public IEnumerator FinishLoadScreen()
    {
        yield return null;
        MainManager.UIManager.UILoadingScreenPanelScript.FinishLoadScreen();
        while (MainManager.UIManager.UILoadingScreenPanelScript.LoadState !=
               UILoadingScreenPanelScript.LOAD_STATE.NULL)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Mirrors StartLoadScreen using the exit state machine.
    /// </summary>
    public IEnumerator StartExitScreen()
    {
        yield return null;
        MainManager.UIManager.UILoadingScreenPanelScript.StartExitScreen();
        while (MainManager.UIManager.UILoadingScreenPanelScript.ExitState !=
               UILoadingScreenPanelScript.EXIT_STATE.LOADINIG)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Mirrors FinishLoadScreen using the exit state machine.
    /// </summary>
    public IEnumerator FinishExitScreen()
    {
        yield return null;
        MainManager.UIManager.UILoadingScreenPanelScript.FinishExitScreen();
        while (MainManager.UIManager.UILoadingScreenPanelScript.ExitState !=
               UILoadingScreenPanelScript.EXIT_STATE.NULL)
        {
            yield return null;
        }
    }

    #endregion

    #region exceptions
    /// <summary>
    /// Runs a coroutine and every nested IEnumerator it yields by hand, using an explicit stack, so
    /// an exception at any depth can be caught. C# does not allow yield return inside a try block
    /// that has a catch clause, so the yielded value is taken inside the try and yielded after it.
    /// </summary>
    public static IEnumerator RunThrowingIterator(IEnumerator enumerator, Action<Exception> done)
    {
        var stack = new Stack();
        stack.Push(enumerator);

        // The innermost running enumerator is always on top. When it finishes, it is popped and
        // its parent resumes on the next pass without yielding a frame.
        while (stack.Count > 0)
        {
            var currentEnumerator = (IEnumerator)stack.Peek();
            object currentYieldedObject;
            try
            {
                // MoveNext and Current are the only calls that run user code, so any exception
                // from the chain of coroutines is raised inside this try.
                if (!currentEnumerator.MoveNext())
                {
                    stack.Pop();
                    continue;
                }

                currentYieldedObject = currentEnumerator.Current;
            }
            catch (Exception exception)
            {
                // The callback gets the exception, and the wrapper ends. The rest of the coroutine
                // chain is dropped without running.
                done(exception);
                yield break;
            }

            // A yielded IEnumerator is driven inline, not handed to Unity. Any other value, such
            // as null or a yield instruction, is passed up to Unity so it keeps its timing.
            if (currentYieldedObject is IEnumerator)
            {
                stack.Push((IEnumerator)currentYieldedObject);
            }
            else
            {
                yield return currentYieldedObject;
            }
        }

        // Called with null only after the whole stack has drained. Both failure handlers do
        // nothing in that case.
        done(null);
    }


    /// <summary>
    /// Stops whichever of the six stored coroutine references are set. Fields never assigned are
    /// skipped by the null checks.
    /// </summary>
    public void KillAll()
    {
        if (CoroutineServer != null)
            StopCoroutine(CoroutineServer);
        if (CoroutineServerErr != null)
            StopCoroutine(CoroutineServerErr);

        if (CoroutineClient != null)
            StopCoroutine(CoroutineClient);
        if (CoroutineClientErr != null)
            StopCoroutine(CoroutineClientErr);

        if (CoroutineExit != null)
            StopCoroutine(CoroutineExit);
        if (CoroutineExitErr != null)
            StopCoroutine(CoroutineExitErr);
    }

    /// <summary>
    /// Null means normal completion and does nothing. Otherwise the error is logged with its stack
    /// trace, shown on the loading screen, and the game is force-exited. Server and client
    /// protocols share this handler.
    /// </summary>
    void StartFailProtocalClient(Exception e)
    {
        if (e != null)
        {
            Log.Writeln(Log.ERROR, "ERROR in Loading:" + e.Message);
            Log.Writeln(Log.ERROR, "StackTrace:\n" + e.StackTrace);
            UINetworkConnectInfoPanelScript.SetPanelErrorOccuredInLoadingScreen(e.Message);
            MainManager.ForceExitGame();
        }
    }

    /// <summary>
    /// After logging and showing the fatal panel, the exception is thrown again from inside the
    /// wrapper. It therefore ends the exit coroutine.
    /// </summary>
    void StartFailProtocalExit(Exception e)
    {
        if (e != null)
        {
            Log.Writeln(Log.ERROR, "ERROR in Loading:" + e.Message);
            Log.Writeln(Log.ERROR, "StackTrace:\n" + e.StackTrace);
            UINetworkConnectInfoPanelScript.SetPanelErrorOccuredFatal(e.Message);
            throw e;
        }
    }
    #endregion

    #region sync start position npcs anditems 

    /// <summary>
    /// Sends this player's start data to the host as a chain of sequenced messages. The first
    /// message carries the science fields and start position with empty payloads. NPC chunks
    /// follow, then item chunks, and only the last message is marked IsFinished.
    /// </summary>
    public void SendWorldCreateStartInfosClient()
    {
        var scienceIDs = NpcMainManager.StartScienceFields;

        var ntsNpcInitInfosSequenz = new NTS_NpcInitInfosSequenz();
        ntsNpcInitInfosSequenz.NTS_NpcInitInfos = NpcMainManager.GetNTS_NpcInitInfos();
        // GetSplitList breaks the payload into several messages. Each chunk becomes its own
        // message below.
        var ntsNpcInitInfosSequenzList = NTS_NpcInitInfosSequenz.GetSplitList(ntsNpcInitInfosSequenz);

        var ntsItemUnitSequenz = new NTS_ItemUnitSequenz();
        ntsItemUnitSequenz.NTS_ItemUnits = NpcMainManager.GetNTS_ItemUnits();
        var ntsItemUnitSequenzList = NTS_ItemUnitSequenz.GetSplitList(ntsItemUnitSequenz);

        // Every message gets the next ID from this player's start-info sequence controller. The
        // host processes them through its own per-client controller, keyed by those IDs.
        NetworkMsgManager.SendMsgToHost(new NTMC_LoadSendStartInfos
        {
            SequenzID = NTSequenzedControllerStartInfos.CreateSequenzID(),
            ScienceFields = scienceIDs.ToArray(),
            StartPosition = TerrainMapManager.START_POSITION_MAINPLAYER,
            NTS_NpcInitInfosSequenz = new NTS_NpcInitInfosSequenz { NTS_NpcInitInfos = new NTS_NpcInitInfo[0] },
            NTS_ItemUnitSequenz = new NTS_ItemUnitSequenz { NTS_ItemUnits = new NTS_ItemUnitResource[0] },
            IsFinished = false
        });

        for (int i = 0; i < ntsNpcInitInfosSequenzList.Count; i++)
        {
            // With item chunks to follow, no NPC chunk is marked finished. Otherwise the last NPC
            // chunk is. For example, with 2 NPC chunks and no item chunks, the messages are header
            // (false), npc0 (false) and npc1 (true).
            NetworkMsgManager.SendMsgToHost(new NTMC_LoadSendStartInfos
            {
                SequenzID = NTSequenzedControllerStartInfos.CreateSequenzID(),
                ScienceFields = new int[0],
                StartPosition = TerrainMapManager.START_POSITION_MAINPLAYER,
                NTS_NpcInitInfosSequenz = ntsNpcInitInfosSequenzList[i],
                NTS_ItemUnitSequenz = new NTS_ItemUnitSequenz { NTS_ItemUnits = new NTS_ItemUnitResource[0] },
                IsFinished = (ntsItemUnitSequenzList.Count == 0 ? i == ntsNpcInitInfosSequenzList.Count - 1 : false)
            });
        }

        // The last item chunk always ends the chain. For example, with 2 NPC chunks and 1 item
        // chunk, four messages go out and only item0 is marked finished.
        for (int i = 0; i < ntsItemUnitSequenzList.Count; i++)
        {
            NetworkMsgManager.SendMsgToHost(new NTMC_LoadSendStartInfos
            {
                SequenzID = NTSequenzedControllerStartInfos.CreateSequenzID(),
                ScienceFields = new int[0],
                StartPosition = TerrainMapManager.START_POSITION_MAINPLAYER,
                NTS_NpcInitInfosSequenz = new NTS_NpcInitInfosSequenz { NTS_NpcInitInfos = new NTS_NpcInitInfo[0] },
                NTS_ItemUnitSequenz = ntsItemUnitSequenzList[i],
                IsFinished = i == ntsItemUnitSequenzList.Count - 1
            });
        }
    }

    /// <summary>
    /// Looks up the sender's NTClient and runs the message through that client's own sequenced
    /// controller, so each client's ID sequence is handled separately.
    /// </summary>
    public void OnNTMC_LoadSendStartInfos(NTMC_LoadSendStartInfos ntMsg, NTMsgInfo msgInfo)
    {
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientByID(msgInfo.ID);
        ntClient.NTSequenzedControllerStartInfos.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMC_LoadSendStartInfosAction);
    }

    public void OnNTMC_LoadSendStartInfosAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTMC_LoadSendStartInfos ntMsg = (NTMC_LoadSendStartInfos)msg;
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientByID(msgInfo.ID);
        // Each message overwrites the start position with the received value multiplied by the
        // terrain map width.
        ntClient.NTClientDataServer.TerrainMapStartPosition = ntMsg.StartPosition * TerrainMapManager.TerrainMap.Width;

        // Science fields, NPC infos and item units are appended, not replaced, so the payload of
        // every chunk adds up in the per-client lists.
        for (int i = 0; i < ntMsg.ScienceFields.Length; i++)
            ntClient.NTClientDataServer.ScienceFields.Add(ntMsg.ScienceFields[i]);

        for (int i = 0; i < ntMsg.NTS_NpcInitInfosSequenz.NTS_NpcInitInfos.Length; i++)
            ntClient.NTClientDataServer.NTS_NpcInitInfos.Add(ntMsg.NTS_NpcInitInfosSequenz.NTS_NpcInitInfos[i]);

        for (int i = 0; i < ntMsg.NTS_ItemUnitSequenz.NTS_ItemUnits.Length; i++)
            ntClient.NTClientDataServer.NTS_ItemUnits.Add(ntMsg.NTS_ItemUnitSequenz.NTS_ItemUnits[i]);

        // Only the finishing message moves the client to START_DATA_CLIENT_WAITING_DONE, which
        // CreateWorldServer's first wait checks.
        if (ntMsg.IsFinished)
        {
            ntClient.ClientWorldCreateState = CLIENT_CREATE_STATE.START_DATA_CLIENT_WAITING_DONE;
        }
    }

    /// <summary>
    /// For each client in the pool, sends a terrain map and then that client's collected start
    /// data, chunked the same way the client sent it. Every message goes to all clients, tagged
    /// with the owner's ID.
    /// </summary>
    public void SendWorldCreateStartInfosServer()
    {
        foreach (var item in NetworkMainServer.NTClientPool.NTClients)
        {
            NTClient client = item.Value;
            // The terrain map is sent once per pool entry, each time with its own sequence ID.
            // With three clients, every receiver applies the map three times.
            NetworkMsgManager.SendMsgToAllClients(new NTMS_LoadSendTerrainMap
            {
                SequenzID = NTSequenzControllerLoad.CreateSequenzID(),
                NTS_TerrainMap = TerrainMapManager.ConvertToNTS(),
            });

            // The science list is sent whole in the header message. Only NPC infos and item units
            // are split into chunks.
            var scienceIds = client.NTClientDataServer.ScienceFields;

            var ntsNpcInitInfosSequenz = new NTS_NpcInitInfosSequenz();
            ntsNpcInitInfosSequenz.NTS_NpcInitInfos = client.NTClientDataServer.NTS_NpcInitInfos.ToArray();
            var ntsNpcInitInfosSequenzList = NTS_NpcInitInfosSequenz.GetSplitList(ntsNpcInitInfosSequenz);

            var ntsItemUnitSequenz = new NTS_ItemUnitSequenz();
            ntsItemUnitSequenz.NTS_ItemUnits = client.NTClientDataServer.NTS_ItemUnits.ToArray();
            var ntsItemUnitSequenzList = NTS_ItemUnitSequenz.GetSplitList(ntsItemUnitSequenz);

            // All messages for all owners draw IDs from the one NTSequenzControllerLoad, so
            // receivers get a single interleaved sequence covering every owner.
            NetworkMsgManager.SendMsgToAllClients(new NTMS_LoadSendStartInfos
            {
                SequenzID = NTSequenzControllerLoad.CreateSequenzID(),
                StartPosition = client.NTClientDataServer.TerrainMapStartPosition,
                TechSpeedMode = Settings.TECHSPEED_MODE,
                ScienceFields = scienceIds.ToArray(),
                NTS_NpcInitInfosSequenz = new NTS_NpcInitInfosSequenz { NTS_NpcInitInfos = new NTS_NpcInitInfo[0] },
                NTS_ItemUnitSequenz = new NTS_ItemUnitSequenz { NTS_ItemUnits = new NTS_ItemUnitResource[0] },
                IsFinished = false,
                OwnerID = client.ID
            });

            // Same finishing rule as on the client: the last NPC chunk ends an owner's chain only
            // when that owner has no item chunks.
            for (int i = 0; i < ntsNpcInitInfosSequenzList.Count; i++)
            {
                NetworkMsgManager.SendMsgToAllClients(new NTMS_LoadSendStartInfos
                {
                    SequenzID = NTSequenzControllerLoad.CreateSequenzID(),
                    StartPosition = client.NTClientDataServer.TerrainMapStartPosition,
                    TechSpeedMode = Settings.TECHSPEED_MODE,
                    ScienceFields = new int[0],
                    NTS_NpcInitInfosSequenz = ntsNpcInitInfosSequenzList[i],
                    NTS_ItemUnitSequenz = new NTS_ItemUnitSequenz { NTS_ItemUnits = new NTS_ItemUnitResource[0] },
                    IsFinished = (ntsItemUnitSequenzList.Count == 0 ? i == ntsNpcInitInfosSequenzList.Count - 1 : false),
                    OwnerID = client.ID
                });
            }

            for (int i = 0; i < ntsItemUnitSequenzList.Count; i++)
            {
                NetworkMsgManager.SendMsgToAllClients(new NTMS_LoadSendStartInfos
                {
                    SequenzID = NTSequenzControllerLoad.CreateSequenzID(),
                    StartPosition = client.NTClientDataServer.TerrainMapStartPosition,
                    TechSpeedMode = Settings.TECHSPEED_MODE,
                    ScienceFields = new int[0],
                    NTS_NpcInitInfosSequenz = new NTS_NpcInitInfosSequenz { NTS_NpcInitInfos = new NTS_NpcInitInfo[0] },
                    NTS_ItemUnitSequenz = ntsItemUnitSequenzList[i],
                    IsFinished = i == ntsItemUnitSequenzList.Count - 1,
                    OwnerID = client.ID
                });
            }
        }
    }

    /// <summary>
    /// Goes through the same controller as start infos so terrain maps and start infos keep their
    /// shared ID order.
    /// </summary>
    public void OnNTMS_LoadSendTerrainMap(NTMS_LoadSendTerrainMap ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzControllerLoad.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_LoadSendTerrainMapAction);
    }

    public void OnNTMS_LoadSendTerrainMapAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_LoadSendTerrainMap ntMsg = (NTMS_LoadSendTerrainMap)msg;
        // The second argument is true on this path and false for the lobby terrain updates.
        TerrainMapManager.SetFromServerNTS(ntMsg.NTS_TerrainMap, true);
    }

    /// <summary>
    /// Shares NTSequenzControllerLoad with the terrain-map handler, matching how the host numbered
    /// both message kinds.
    /// </summary>
    public void OnNTMS_LoadSendStartInfos(NTMS_LoadSendStartInfos ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzControllerLoad.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_LoadSendStartInfosAction);
    }

    public void OnNTMS_LoadSendStartInfosAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTMS_LoadSendStartInfos ntMsg = (NTMS_LoadSendStartInfos)msg;
        // The start position and tech-speed mode are applied from every chunk. The science fields,
        // NPC infos and item units are added under the message's OwnerID.
        NpcMainManager.AddStartPositionToClientStartInfos(ntMsg.StartPosition, ntMsg.OwnerID);
        Settings.SetTechSpeedMode(ntMsg.TechSpeedMode);

        // Science IDs use the int overload of AddNpcInfosToClientStartInfos, separate from the
        // converted NPC infos added below.
        for (int i = 0; i < ntMsg.ScienceFields.Length; i++)
        {
            NpcMainManager.AddNpcInfosToClientStartInfos(ntMsg.ScienceFields[i], ntMsg.OwnerID);
        }

        for (int i = 0; i < ntMsg.NTS_NpcInitInfosSequenz.NTS_NpcInitInfos.Length; i++)
        {
            NpcMainManager.AddNpcInfosToClientStartInfos(
                NTS_NpcInitInfo.ConvertTo(ntMsg.NTS_NpcInitInfosSequenz.NTS_NpcInitInfos[i]), ntMsg.OwnerID);
        }

        for (int i = 0; i < ntMsg.NTS_ItemUnitSequenz.NTS_ItemUnits.Length; i++)
            NpcMainManager.AddItemInfosToClientStartInfos(
                NTS_ItemUnitResource.ConvertTo(ntMsg.NTS_ItemUnitSequenz.NTS_ItemUnits[i]), ntMsg.OwnerID);

        // Sent once for each owner whose chain ends here. The first one is enough to move this
        // client's state to START_DATA_CLIENTS_SEND_DONE on the host.
        if (ntMsg.IsFinished)
        {
            NetworkMsgManager.SendMsgToHost(new NTMC_NTMLMClientCreateStateChange
            {
                ClientCreateState = CLIENT_CREATE_STATE.START_DATA_CLIENTS_SEND_DONE
            });
        }
    }

    /// <summary>
    /// Unlocks every owner's collected start sciences. It must run after ScienceManager.InitCreate
    /// and before world creation, as CreateWorldClient orders it.
    /// </summary>
    void ReInitScienceIDs()
    {
        for (int i = 0; i < NpcMainManager.ClientStartInfos.Count; i++)
        {
            foreach (int scienceID in NpcMainManager.ClientStartInfos[i].ScienceIDs)
            {
                MainManager.ScienceManager.UnlockScienceFieldStart(NpcMainManager.ClientStartInfos[i].OwnerID,
                    scienceID);
            }
        }
    }

    /// <summary>
    /// First spawns every owner's items around its start column, then places its NPCs on free
    /// walkable blocks nearby. Blocks already taken by earlier owners are never reused for NPCs.
    /// Mood and relationship setup runs only after every NPC exists.
    /// </summary>
    void SpawnStartThingsClient()
    {
        for (int i = 0; i < NpcMainManager.ClientStartInfos.Count; i++)
        {
            Vector2Int position = NpcMainManager.ClientStartInfos[i].StartPosition;
            int x = position.x;
            int z = position.y;
            // The start position is read as x and z, and both passes use the block at a fixed
            // height of 40 as the center.
            TerrainBlock centerContainer = MainManager.TerrainManager.TerrainBlocks[x, 40, z];
            // The loading flag is set only while this owner's items are spawned, and is cleared
            // again before the next owner.
            NTSettings.IS_LOADING_ITEMS = true;
            foreach (var item in NpcMainManager.ClientStartInfos[i].ItemUnits)
            {
                ItemCreator.TrySpawnItemUnitLoadServer(item,
                    centerContainer,
                    NpcMainManager.ClientStartInfos[i].OwnerID);
            }
            NTSettings.IS_LOADING_ITEMS = false;
        }

        // Shared across all owners, so two owners' NPC candidate areas that overlap cannot hand
        // out the same block twice.
        List<TerrainBlock> usedTerrainBlocks = new List<TerrainBlock>();
        for (int i = 0; i < NpcMainManager.ClientStartInfos.Count; i++)
        {
            Vector2Int position = NpcMainManager.ClientStartInfos[i].StartPosition;
            int x = position.x;
            int z = position.y;
            List<TerrainBlock> terrainBlocks =
                TF.GetWalkableTerrainBlockInRadius(MainManager.TerrainManager.TerrainBlocks[x, 40, z], 3);

            // An owner with no walkable block within radius 3 gets no NPCs at all.
            if (terrainBlocks.Count == 0)
                continue;

            // The fallback block for this owner is the walkable block found below the center, or
            // else the first candidate. It is taken before candidates are used up, so it may later
            // be shared.
            TerrainBlock standard =
                TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[x, 40, z]);
  
            if (standard == null)
                standard = terrainBlocks[0];

            foreach (var item in NpcMainManager.ClientStartInfos[i].NpcInitInfos)
            {
                TerrainBlock sbc = standard;

                // Removing at ii and then decrementing keeps ii at 0, so candidates are taken from
                // the front one by one, and rejected blocks are dropped for good.
                for (int ii = 0; ii < terrainBlocks.Count; ii++)
                {
                    var checkTerrainBlock = terrainBlocks[ii];
                    terrainBlocks.RemoveAt(ii--);
                    if (usedTerrainBlocks.Contains(checkTerrainBlock))
                        continue;

                    // A block holding an item container, or with no nav level, is skipped. For
                    // example, with candidates [A, B, C] where A holds a container, NPC 1 drops A
                    // and takes B, NPC 2 takes C, and NPC 3 falls back to the fallback block.
                    if (MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(checkTerrainBlock) != null || checkTerrainBlock.TerrainNavLevel == null)
                        continue;
                    
                    sbc = checkTerrainBlock;
                    usedTerrainBlocks.Add(checkTerrainBlock);
                    break;
                }

                // Each NPC is created on the chosen block, or on the fallback block once
                // candidates run out, with the current game time.
                MainManager.NpcManager.CreateNpcOnStart(item, sbc, 0, NpcMainManager.ClientStartInfos[i].OwnerID, NTTimeManager.NTTimeGame);
            }
        }

        // Expectations, moods and relationships are set up after the NPCs of all owners are
        // created.
        NpcExpectationManager.SetAllNpcExpectationInfosStartNewGame();
        MoodManager.AddStartNewGameMoods();
        AIRelationShipManager.AddNpcReleationShipInfosAfterStartNewGame();
    }
    #endregion

    #region create load generation

    /// <summary>
    /// Stores whatever create state the sender reports. No order is enforced here, so the server
    /// coroutine's exact-match waits decide when it moves on.
    /// </summary>
    public void OnNTMC_NTMLMClientCreateStateChange(NTMC_NTMLMClientCreateStateChange ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientByID(msgInfo.ID);
        ntClient.ClientWorldCreateState = ntMsg.ClientCreateState;
    }
    /// <summary>
    /// Same as the create handler, for the load state machine.
    /// </summary>
    public void OnNTMC_NTMLMClientLoadStateChange(NTMC_NTMLMClientLoadStateChange ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientByID(msgInfo.ID);
        ntClient.ClientWorldLoadState = ntMsg.ClientLoadState;
    }

    #endregion

    #region new world terrain update
    /// <summary>
    /// Both lobby update channels go back to idle: timers to minimum, nothing pending, controllers
    /// reset.
    /// </summary>
    void ResetNewWorldTerrainUpdatesToNull()
    {
        //terrain
        ntTimerCDUpdateTerrain.SetMin();
        ntLastUpdateControllerTerrain.ResetToNull();
        isTerrainChanged = false;
        //position
        ntTimerCDUpdatePosition.SetMin();
        isPositionChanged = false;
        isWaitForAnswerPosition = false;
        ntLastUpdateControllerPosition.ResetToNull();
    }

    /// <summary>
    /// The controller's TryExecute runs every call on every role. Only the host in the lobby, with
    /// no protocol loading and no scene loaded, ever broadcasts.
    /// </summary>
    public void UpdateTerrainMapUpdates()
    {
        ntLastUpdateControllerTerrain.TryExecute();

        if (!NTSettings.IsServer() || NTSettings.IS_LOADING_GAME_SERVER || NTSettings.IS_SCENE_LOADED) return;
        // With no pending change the cooldown stays at minimum. The first change then waits a full
        // cooldown before being sent.
        if (!isTerrainChanged)
        {
            ntTimerCDUpdateTerrain.SetMin();
            return;
        }

        ntTimerCDUpdateTerrain.UpdateAsync();
        if (ntTimerCDUpdateTerrain.CheckWithReset())
        {
            // Clears the pending flag before sending. A change flagged after this point starts a
            // new cooldown and a new broadcast.
            isTerrainChanged = false;
            ntTimerCDUpdateTerrain.SetMin();
            var nts = TerrainMapManager.ConvertToNTS();
            // The host's own client is left out, because the host already holds the map it is
            // sending.
            NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NewGameTerrainMapUpdate
            {
                NTS_TerrainMap = nts,
                LastUpdateID = ntLastUpdateControllerTerrain.CreateLastUpdateID()
            });
        }
    }

    /// <summary>
    /// Incoming maps go through the controller keyed by LastUpdateID, not applied directly.
    /// </summary>
    public void OnNTMS_NewGameTerrainMapUpdate(NTMS_NewGameTerrainMapUpdate ntMsg, NTMsgInfo msgInfo)
    {
        ntLastUpdateControllerTerrain.Execute(ntMsg.LastUpdateID, ntMsg, msgInfo, OnNTMS_NewGameTerrainMapUpdateAction);
    }

    public void OnNTMS_NewGameTerrainMapUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTMS_NewGameTerrainMapUpdate ntMsg = (NTMS_NewGameTerrainMapUpdate)msg;
        // Applies the map and then refreshes the start-position texts in the new-game panel.
        TerrainMapManager.SetFromServerNTS(ntMsg.NTS_TerrainMap, false);
        MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameWorldPanelScript.UINewGameWorldTerrainMapPanelScript.ResetPositionTexts();
    }

    /// <summary>
    /// Only marks that something changed. UpdateStartPositionUpdates sends the actual message after
    /// its cooldown.
    /// </summary>
    public void TriggerNewGameUpdate()
    {
        isPositionChanged = true;
    }

    /// <summary>
    /// Sends at most one start-position update in flight. It waits for the host's echo, then sends
    /// any change made in the meantime after a cooldown of 0.15.
    /// </summary>
    public void UpdateStartPositionUpdates()
    {
        // Runs before the early returns, so queued incoming updates are still processed while a
        // send is blocked.
        ntLastUpdateControllerPosition.TryExecute();

        if (isWaitForAnswerPosition)
            return;

        if (!isPositionChanged) 
            return;
        ntTimerCDUpdatePosition.UpdateAsync();
        if (ntTimerCDUpdatePosition.CheckWithReset())
        {
            // The wait flag is set when sending. It is cleared only when the host's echo with this
            // player's own OwnerID is processed.
            isWaitForAnswerPosition = true;
            ntTimerCDUpdatePosition.SetMin();
            isPositionChanged = false;
            NetworkMsgManager.SendMsgToHost(new NTMC_NewGameStartPositionsUpdate
            {
                NTS_NewGameStartPositionsUpdate = new NTS_NewGameStartPositionsUpdate
                {
                    Position = TerrainMapManager.START_POSITION_MAINPLAYER,
                    OwnerID = NTSettings.MAIN_OWNER_ID,
                    Difficulty = (int)AIDifficultyManager.CURRRENT_DIFFICULTY,
                    PeaceDays = AIDifficultyManager.CURRENT_PEACETIME_DAYS,
                    TechSpeed = (byte)Settings.TECHSPEED_MODE
                }
            });
        }
    }

    /// <summary>
    /// Accepts an update only when its OwnerID matches the sender's connection ID, and only if that
    /// client exists. The update is stored, marked as host or not, and rebroadcast to everyone,
    /// including the sender.
    /// </summary>
    public void OnNTMC_NewGameStartPositionsUpdate(NTMC_NewGameStartPositionsUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        // Each player can move only its own start position. An update naming another owner is
        // ignored.
        if (ntMsg.NTS_NewGameStartPositionsUpdate.OwnerID != msgInfo.ID)
            return;
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientByID(msgInfo.ID);
        if (ntClient == null)
            return;
        // Unlike the start-info path, the position is stored without scaling by the terrain width.
        ntClient.NTClientDataServer.TerrainMapStartPosition = ntMsg.NTS_NewGameStartPositionsUpdate.Position;
        // IsHost is set by the host from the sender's ID, not taken from the client.
        ntMsg.NTS_NewGameStartPositionsUpdate.IsHost = NTSettings.MAIN_OWNER_ID == msgInfo.ID;
        // The echo goes to the sender too, which is what clears its isWaitForAnswerPosition.
        NetworkMsgManager.SendMsgToAllClients(new NTMS_NewGameStartPositionsUpdate
        {
            NTS_NewGameStartPositionsUpdate = ntMsg.NTS_NewGameStartPositionsUpdate,
            LastUpdateID = ntLastUpdateControllerPosition.CreateLastUpdateID()
        });
    }

    public void OnNTMS_NewGameStartPositionsUpdate(NTMS_NewGameStartPositionsUpdate ntMsg, NTMsgInfo msgInfo)
    {
        ntLastUpdateControllerPosition.Execute(ntMsg.LastUpdateID, ntMsg, msgInfo, OnNTMS_NewGameStartPositionsUpdateAction);
    }

    public void OnNTMS_NewGameStartPositionsUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTMS_NewGameStartPositionsUpdate ntMsg = (NTMS_NewGameStartPositionsUpdate)msg;

        // Only this player's own echo releases the send block. Updates about other players leave
        // it set.
        if (ntMsg.NTS_NewGameStartPositionsUpdate.OwnerID == NTSettings.MAIN_OWNER_ID)
            isWaitForAnswerPosition = false;

        // The owner is looked up in the client-side pool. The UI is then refreshed with the full
        // update, including difficulty, peace days and tech speed.
        NTClient ntClient = NetworkMainClient.NTClientPool.GetClientByID(ntMsg.NTS_NewGameStartPositionsUpdate.OwnerID);

        ntClient.NTClientDataClient.TerrainMapStartPosition = ntMsg.NTS_NewGameStartPositionsUpdate.Position;
        MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.ResetStartValuesClient(ntMsg.NTS_NewGameStartPositionsUpdate);
    }
    #endregion
}
