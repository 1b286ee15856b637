/*
 * Connects players through Steam lobbies and Steam P2P packets, and wraps each peer in a UNET
 * NetworkConnection. Init registers the Steam callbacks and may join a lobby named on the command
 * line. When a lobby is entered, the owner starts a host; any other member starts waiting, and
 * each frame sends an empty reliable packet to the owner until a reply arrives or a timeout runs
 * out. The server accepts session requests only from lobby members. For each one it creates an
 * STNetworkConnection, registers it with NetworkServer, and from then on passes incoming packets
 * to that connection's TransportReceive. The shared static state (connection list, lobby ID, wait
 * flags and timers) is cleared by ResetToNull, which DisconnectLobby calls after leaving the
 * lobby.
 */
using Steamworks;
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

public static class STNetworkManager {
    /// <summary>
    /// Command-line token; the argument after it is parsed as the lobby ID in
    /// CheckIfGameStartedFromInviteToLobby.
    /// </summary>
    private const string CONNECT_LOBBY = "+connect_lobby";
    /// <summary>
    /// The callback handles live in static fields, so the registrations made in Init stay
    /// referenced for the life of the program.
    /// </summary>
    private static Callback<LobbyCreated_t> cbLobbyCreated;
    private static Callback<LobbyInvite_t> cbLobbyInvite;
    private static Callback<LobbyEnter_t> cbLobbyEnter;
    private static Callback<LobbyKicked_t> cbLobbyKicked;
    private static Callback<GameLobbyJoinRequested_t> cbGameLobbyJoinRequested;
    private static Callback<LobbyChatUpdate_t> cbLobbyChatUpdate;
    private static Callback<P2PSessionConnectFail_t> cbP2PSessionConnectFail;
    private static Callback<P2PSessionRequest_t> cbP2PSessionRequested;

    #region public

    /// <summary>
    /// Read only by CreateLobby, to choose between a private and a public lobby type.
    /// </summary>
    public static bool IsLobbyPrivate = true;
    /// <summary>
    /// OFFLINE when idle, WAIT while a lobby create or join is pending, CONNECTED once the host has
    /// started or the client is accepted; every change goes through SetConnectionState so the UI
    /// refreshes.
    /// </summary>
    public static CONNECTION_STATE ConnectionState { get; private set; }
    /// <summary>
    /// Zero means no lobby: ResetToNull and a failed enter set it to 0, and
    /// OnGameLobbyJoinRequested tests m_SteamID != 0.
    /// </summary>
    public static CSteamID SteamLobbyID { get; private set; }
    #endregion

    #region private
    /// <summary>
    /// Server-side peers, one STNetworkConnection per accepted lobby member, plus anything added
    /// through AddHostNetworkConnection; searched linearly by SteamID.
    /// </summary>
    private static List<NetworkConnection> networkConnectionSteamClients = new List<NetworkConnection>();
    /// <summary>
    /// The client's connection to the host; ResetToNull closes its P2P session and sets it back to
    /// null.
    /// </summary>
    public static STNetworkClient STNetworkClient;
    /// <summary>
    /// The lobby owner recorded in OnLobbyEnter, and the target of the empty session-request
    /// packet.
    /// </summary>
    private static CSteamID cSteamIDHostP2PRequest;
    /// <summary>
    /// Counts the packets read during the current UpdateSendHandler call so a single frame does not
    /// drain an unbounded queue.
    /// </summary>
    private static int iter = 0;
    /// <summary>
    /// Decides when the session-request packet may be sent; with isP22RequestSent, the packet goes
    /// out at most once per wait.
    /// </summary>
    private static SyncTimerCoolDown syncTimerCDP2PSessionRequest = new SyncTimerCoolDown(0f);
    /// <summary>
    /// Built with 20f; once its check succeeds during a wait, the wait is abandoned, a timeout
    /// panel is shown and the lobby is left.
    /// </summary>
    private static SyncTimerCoolDown syncTimerCDP2PSessionRequestExpired = new SyncTimerCoolDown(20f);
    /// <summary>
    /// True from entering a lobby you do not own until the first packet is judged in
    /// TryAcceptP2PSessionClient, or until ResetToNull.
    /// </summary>
    private static bool isWaitingForP2PConnection = false;
    /// <summary>
    /// Set when the request packet goes out and cleared only in ResetToNull, so a later timer tick
    /// in the same wait sends nothing.
    /// </summary>
    private static bool isP22RequestSent = false;

    #endregion

    public enum CONNECTION_STATE {
        OFFLINE,
        WAIT,
        CONNECTED
    }

    /// <summary>
    /// The callbacks are registered before the command-line check because that check may call
    /// JoinLobby at once, and its result arrives through OnLobbyEnter.
    /// </summary>
    public static void Init() {
        ConnectionState = CONNECTION_STATE.OFFLINE;

        cbLobbyCreated = Callback<LobbyCreated_t>.Create(OnLobbyCreated);
        cbLobbyEnter = Callback<LobbyEnter_t>.Create(OnLobbyEnter);
        cbLobbyInvite = Callback<LobbyInvite_t>.Create(OnLobbyInvite);
        cbGameLobbyJoinRequested = Callback<GameLobbyJoinRequested_t>.Create(OnGameLobbyJoinRequested);
        cbLobbyChatUpdate = Callback<LobbyChatUpdate_t>.Create(OnLobbyChatUpdate);
        cbLobbyKicked = Callback<LobbyKicked_t>.Create(OnLobbyKicked);
        cbP2PSessionRequested = Callback<P2PSessionRequest_t>.Create(OnP2PSessionRequested);
        cbP2PSessionConnectFail = Callback<P2PSessionConnectFail_t>.Create(OnP2PSessionConnectFail);

        CheckIfGameStartedFromInviteToLobby();
    }

    /// <summary>
    /// Steps run in this order: server peers are destroyed before the list is cleared, the client's
    /// session is closed before it disconnects, lobby flags on users are reset, the state goes
    /// OFFLINE with a UI refresh, and the lobby ID is zeroed. This method does not leave the Steam
    /// lobby; DisconnectLobby does that before calling it.
    /// </summary>
    public static void ResetToNull() {
        isWaitingForP2PConnection = false;
        isP22RequestSent = false;
        syncTimerCDP2PSessionRequest.SetMin();
        syncTimerCDP2PSessionRequestExpired.SetMin();
        // DestroyNetworkConnection does not touch the list, so enumerating here is allowed; the
        // list is cleared only after the loop.
        foreach (NetworkConnection networkConnection in networkConnectionSteamClients) DestroyNetworkConnection(networkConnection);
        if (STNetworkClient != null) {
            SteamNetworking.CloseP2PSessionWithUser(((STNetworkConnection)STNetworkClient.connection).SteamID);
            STNetworkClient.Disconnect();
        }
        STNetworkClient = null;
        networkConnectionSteamClients.Clear();

        STUserManager.ResetToNull();
        SetConnectionState(CONNECTION_STATE.OFFLINE);
        SteamLobbyID = new CSteamID(0);
    }

    /// <summary>
    /// Linear scan that matches only STNetworkConnection entries, so connections of other types
    /// added by AddHostNetworkConnection are never returned; gives null when nothing matches.
    /// </summary>
    private static NetworkConnection TryGetNetworkConnectionBySteamIDServer(ulong steamID) {
        foreach(NetworkConnection networkConnection in networkConnectionSteamClients) {
            if (networkConnection.GetType() == typeof(STNetworkConnection) && ((STNetworkConnection)networkConnection).SteamID.m_SteamID == steamID) return networkConnection;
        }
        return null;
    }

    /// <summary>
    /// Ignores steamID and returns the single client connection. It is null while STNetworkClient
    /// is unset, and UpdateSendHandler then treats the incoming packet as the host's session reply.
    /// </summary>
    private static NetworkConnection TryGetNetworkConnectionBySteamIDClient(ulong steamID) {
        if (STNetworkClient == null) return null;
        return STNetworkClient.connection;
    }

    /// <summary>
    /// Adds the connection without a SteamID wrapper; ResetToNull still tears it down, but the
    /// SteamID lookup skips it.
    /// </summary>
    public static void AddHostNetworkConnection(NetworkConnection networkConnection) {
        networkConnectionSteamClients.Add(networkConnection);
    }

    /// <summary>
    /// Only the server answers, and it passes newRequest true so the session is explicitly
    /// accepted; a client ignores incoming requests.
    /// </summary>
    private static void OnP2PSessionRequested(P2PSessionRequest_t callBack) {
        if (!SteamManager.Initialized) return;

        if (NTSettings.IsServer()) {
            TryAcceptP2PSessionServer(callBack.m_steamIDRemote.m_SteamID, true);
        }
    }

    /// <summary>
    /// Only logs; a client that never connects is handled by the expiry timer in
    /// TrySendP2PSessionRequest.
    /// </summary>
    private static void OnP2PSessionConnectFail(P2PSessionConnectFail_t callBack) {
        if (!SteamManager.Initialized) return;

        Log.Writeln(Log.STEAM, "OnP2PSessionConnectFail: " + (EP2PSessionError)callBack.m_eP2PSessionError + " [irrelevant]");
    }

    /// <summary>
    /// Handles all STNetwork events from UPDATE if the and the tasks of a normal NetworkController.
    /// </summary>
    public static void UpdateSTNetworkController() {
        // The request step runs before packets are read, so a request sent this frame is already
        // out when replies are processed.
        if (!SteamManager.Initialized) return;

        TrySendP2PSessionRequest();
        UpdateSendHandler();
    }

    /// <summary>
    /// Reads queued P2P packets, routes each by sender, and breaks after the eleventh packet that
    /// reaches the cap check. For example, with 15 packets delivered to known connections, iter
    /// hits 11 and the last 4 wait for the next frame. Packets that trigger a session acceptance
    /// use continue and skip the cap check.
    /// </summary>
    private static void UpdateSendHandler() {
        uint msgSize;
        iter = 0;
        while (SteamNetworking.IsP2PPacketAvailable(out msgSize)) {
            iter++;
            // The buffer is sized to the length IsP2PPacketAvailable reported, so ReadP2PPacket
            // can copy the whole packet.
            byte[] packageReceived = new byte[msgSize];

            if (SteamNetworking.ReadP2PPacket(packageReceived, msgSize, out msgSize, out CSteamID cSteamID)) {
                // Once offline, the packet just read is dropped and the rest stay queued until the
                // next call.
                if (ConnectionState == CONNECTION_STATE.OFFLINE) return;

                NetworkConnection networkConnectionReceiver;
                if (NTSettings.IsServer()) {
                    // On the server, a packet from an unknown sender counts as a session request.
                    // newRequest is false because Steam already delivered its packet, so no Accept
                    // call is made, and the packet itself is not forwarded.
                    networkConnectionReceiver = TryGetNetworkConnectionBySteamIDServer(cSteamID.m_SteamID);
                    if (networkConnectionReceiver == null) {
                        TryAcceptP2PSessionServer(cSteamID.m_SteamID, false);
                        continue;
                    }
                } else {
                    // On the client, no connection yet means this packet is the host's empty
                    // reply; it triggers acceptance and is not forwarded.
                    networkConnectionReceiver = TryGetNetworkConnectionBySteamIDClient(cSteamID.m_SteamID);
                    if (networkConnectionReceiver == null) {
                        TryAcceptP2PSessionClient(cSteamID.m_SteamID);
                        continue;
                    }
                }

                // Zero-length packets are the handshake packets that both sides send, so they are
                // never passed to UNET.
                if (msgSize == 0) continue;
                if (networkConnectionReceiver != null) {
                    // The whole buffer is handed to the connection on channel 0.
                    networkConnectionReceiver.TransportReceive(packageReceived, Convert.ToInt32(msgSize), 0);
                }
            }

            if (iter > 10) {
                Log.Writeln(Log.STEAM, "MaxIterations per frame reached [p2p packets]");
                break;
            }
        }
    }

    /// <summary>
    /// Runs only during a client wait; both timers advance every frame, whether or not a packet is
    /// sent.
    /// </summary>
    private static void TrySendP2PSessionRequest() {
        if (!isWaitingForP2PConnection) return;

        syncTimerCDP2PSessionRequest.UpdateAsync();
        syncTimerCDP2PSessionRequestExpired.UpdateAsync();

        // An empty reliable packet to the lobby owner opens the Steam session; the server sees it
        // in OnP2PSessionRequested. If the send fails, the client leaves the lobby at once.
        if (syncTimerCDP2PSessionRequest.CheckWithReset() && !isP22RequestSent) {
            isP22RequestSent = true;
            Log.Writeln(Log.STEAM, "Request P2P connection via steam...");
            if (!SteamNetworking.SendP2PPacket(cSteamIDHostP2PRequest, null, 0, EP2PSend.k_EP2PSendReliable)) {
                Log.Writeln(Log.STEAM, "Cannot request P2P connection via steam...");
                DisconnectLobby();
                return;
            }
        }

        // The failure panel is shown first, and DisconnectLobby(false) then leaves it in place
        // instead of clearing it.
        if (syncTimerCDP2PSessionRequestExpired.CheckWithReset()) {
            ReInitConnectionFailOnP2PSessionRequestTimeExpired();
            DisconnectLobby(false);
        }
    }

    /// <summary>
    /// The wait flag is cleared before the checks, so only the first packet of a wait is judged;
    /// later packets return early while STNetworkClient is still null. The sender must be the
    /// current lobby owner, and Steam must report a session with it; otherwise the lobby is left.
    /// </summary>
    private static void TryAcceptP2PSessionClient(ulong steamID) {
        if (!isWaitingForP2PConnection) return;
        isWaitingForP2PConnection = false;

        CSteamID cSteamIDHost = SteamMatchmaking.GetLobbyOwner(SteamLobbyID);
        if (steamID == cSteamIDHost.m_SteamID) {
            Log.Writeln(Log.STEAM, "P2P connection accepted [client]");
            // Only the boolean result is used, as proof that a session with the host exists.
            if (SteamNetworking.GetP2PSessionState(cSteamIDHost, out P2PSessionState_t p2pSessionState)) {
                MainManager.NetworkMainManager.TryStartClientSteam(cSteamIDHost);
                SetConnectionState(CONNECTION_STATE.CONNECTED);
                return;
            }
        }
        Log.Writeln(Log.STEAM, "P2P connection NOT accepted [client]");
        DisconnectLobby();
    }

    /// <summary>
    /// The sender is accepted only if it appears among the current lobby members. The server
    /// replies with an empty reliable packet, which the client reads as acceptance, then creates
    /// and registers the connection. A sender that is not a member is only logged, so each later
    /// packet from it comes back to this method.
    /// </summary>
    private static void TryAcceptP2PSessionServer(ulong steamID, bool newRequest) {
        Log.Writeln(Log.STEAM, "Got request for P2P connection via steam...");
        for (int lobbyMemberIndex = 0, numMembers = SteamMatchmaking.GetNumLobbyMembers(SteamLobbyID); lobbyMemberIndex < numMembers; lobbyMemberIndex++) {
            CSteamID cSteamIDMember = SteamMatchmaking.GetLobbyMemberByIndex(SteamLobbyID, lobbyMemberIndex);
            if (cSteamIDMember.m_SteamID == steamID) {
                Log.Writeln(Log.STEAM, "P2P connection accepted [server] [" + newRequest + "]");
                if (newRequest) SteamNetworking.AcceptP2PSessionWithUser(cSteamIDMember);
                SteamNetworking.SendP2PPacket(cSteamIDMember, null, 0, EP2PSend.k_EP2PSendReliable);

                STNetworkConnection networkConnectionSender = AddNetworkConnection(cSteamIDMember);
                MainManager.NetworkMainManager.NetworkClientManager.StartNTClientRegisterServer(networkConnectionSender, cSteamIDMember.m_SteamID);

                return;
            }
        }
        Log.Writeln(Log.STEAM, "P2P connection NOT accepted [server] [" + newRequest + "]\n Reason: Member not in lobby...");
    }

    /// <summary>
    /// The new connection is initialized, handed to NetworkServer as an external connection, and
    /// tracked in the list so that SteamID lookups and ResetToNull find it.
    /// </summary>
    private static STNetworkConnection AddNetworkConnection(CSteamID steamID) {
        STNetworkConnection networkConnection = new STNetworkConnection(steamID);
        NTExtensions.ForceInitialize(networkConnection);
        NetworkServer.AddExternalConnection(networkConnection);
        networkConnectionSteamClients.Add(networkConnection);

        return networkConnection;
    }

    /// <summary>
    /// Closes the Steam session for STNetworkConnection instances, fires the UNET Disconnect
    /// handler, sets hostId to -1, then disconnects and disposes. It does not remove the connection
    /// from the list; DisconnectClient removes it, and ResetToNull clears the list afterwards.
    /// </summary>
    private static void DestroyNetworkConnection(NetworkConnection networkConnection) {
        if (networkConnection is STNetworkConnection) SteamNetworking.CloseP2PSessionWithUser(((STNetworkConnection)networkConnection).SteamID);
        networkConnection.InvokeHandlerNoData(MsgType.Disconnect);
        networkConnection.hostId = -1;
        networkConnection.Disconnect();
        networkConnection.Dispose();
    }

    /// <summary>
    /// Scans every argument; if the token appears more than once the last one wins, and a token
    /// with no value after it is ignored. For example, "+connect_lobby 123" sets SteamLobbyID to
    /// 123 and joins. A value that is not a number or overflows ulong is caught and shows the
    /// invalid-ID panel. Returns true only when a join was requested.
    /// </summary>
    private static bool CheckIfGameStartedFromInviteToLobby() {
        string[] commandLine = Environment.GetCommandLineArgs();
        string steamLobbyIDString = string.Empty;
        for (int i = 0; i < commandLine.Length; i++) {
            if (commandLine[i] == CONNECT_LOBBY && commandLine.Length > i + 1) {
                steamLobbyIDString = commandLine[i + 1];
            }
        }

        if (steamLobbyIDString != string.Empty) {
            try {
                SteamLobbyID = new CSteamID(ulong.Parse(steamLobbyIDString));
                Log.Writeln(Log.STEAM, "Connected to Lobby: " + SteamLobbyID);

                JoinLobby();
                return true;
            } catch {
                UINetworkConnectInfoPanelScript.SetPanelSteamLobbyIDInvalid();
                Log.Writeln(Log.STEAM, "Error: connot parse SteamlobbyID");
            }
        }
        return false;
    }

    /// <summary>
    /// Success only logs; becoming host happens in OnLobbyEnter, once the owner check passes.
    /// </summary>
    private static void OnLobbyCreated(LobbyCreated_t callback) {
        if (!SteamManager.Initialized) return;
        if (callback.m_eResult != EResult.k_EResultOK) {
            Log.Writeln(Log.STEAM, "Failed to create lobby: " + callback.m_eResult);
            SetConnectionState(CONNECTION_STATE.OFFLINE);
            MainManager.UIManager.UINetworkConnectInfoPanelScript.SetNull();
        } else {
            Log.Writeln(Log.STEAM, "You created the lobby");
        }
    }

    private static void OnLobbyEnter(LobbyEnter_t callback) {
        if (!SteamManager.Initialized) return;

        // On failure the reason panel is shown, the state goes offline and the lobby ID is zeroed,
        // so a later invite is not mistaken for the current lobby.
        if (callback.m_EChatRoomEnterResponse != 1) {
            Log.Writeln(Log.STEAM, "Failed to enter lobby: " + (EChatRoomEnterResponse)callback.m_EChatRoomEnterResponse);
            ReInitConnectionFailOnEnterLobby((EChatRoomEnterResponse)callback.m_EChatRoomEnterResponse);
            SetConnectionState(CONNECTION_STATE.OFFLINE);
            SteamLobbyID = new CSteamID(0);
            return;
        }
        SteamLobbyID = new CSteamID(callback.m_ulSteamIDLobby);
        CSteamID cSteamIDLobbyOwner = SteamMatchmaking.GetLobbyOwner(SteamLobbyID);
        STUser stUserLobbyOwner = STUserManager.TryGetSTUser(cSteamIDLobbyOwner.m_SteamID);
        Log.Writeln(Log.STEAM, "You entered the lobby of: " + (stUserLobbyOwner == null ? "unknown" : stUserLobbyOwner.Name));

        // The entrant becomes host only if the owner is the local main user, compared by
        // reference. STUserManager.Init adds that user to STUsers, so a local owner is always
        // found; an owner not in STUsers takes the client path.
        if (stUserLobbyOwner != null && stUserLobbyOwner == STUserManager.STUserMain) {
            Log.Writeln(Log.STEAM, "Start as host...");
            MainManager.NetworkMainManager.TryStartHostSteam(stUserLobbyOwner.SteamID);
            SetConnectionState(CONNECTION_STATE.CONNECTED);
        } else {
            // Client path: stops any host, records the owner and arms the wait. The state stays
            // WAIT until TryAcceptP2PSessionClient succeeds.
            MainManager.NetworkMainManager.StopHostJoinSteam();
            cSteamIDHostP2PRequest = cSteamIDLobbyOwner;
            isWaitingForP2PConnection = true;
            syncTimerCDP2PSessionRequest.SetTimeFactor(0);
        }
    }

    /// <summary>
    /// The state flags are compared as exact values, so any other value, including combined bits,
    /// falls to the else branch and marks the user as in the lobby.
    /// </summary>
    private static void OnLobbyChatUpdate(LobbyChatUpdate_t callback) {
        Log.Writeln(Log.STEAM, "OnLobbyChatUpdate " + ((EChatMemberStateChange)callback.m_rgfChatMemberStateChange).ToString());

        if (callback.m_rgfChatMemberStateChange == 0x0002 || //left
            callback.m_rgfChatMemberStateChange == 0x0004 || //dissconnect
            callback.m_rgfChatMemberStateChange == 0x0008 || //kicked
            callback.m_rgfChatMemberStateChange == 0x0010) { //banned
            // The server drops the leaving member's connection. On a client, when the member count
            // reads 1 only this client is left, and the lookup uses the server-side list.
            if (NTSettings.IsServer()) DisconnectClient(callback.m_ulSteamIDUserChanged);
            else if (SteamMatchmaking.GetNumLobbyMembers(SteamLobbyID) == 1) {
                NetworkConnection networkConnection = TryGetNetworkConnectionBySteamIDServer(callback.m_ulSteamIDUserChanged);
                MainManager.NetworkMainManager.NetworkClientManager.TryDisconnectFromClientOpenPanel(networkConnection);
            }
            STUserManager.UpdateSTUserInLobby(callback.m_ulSteamIDUserChanged, false);
        } else {
            STUserManager.UpdateSTUserInLobby(callback.m_ulSteamIDUserChanged, true);
        }
    }

    /// <summary>
    /// Both roles do the same thing: leave the lobby and clear the connect panel.
    /// </summary>
    private static void OnLobbyKicked(LobbyKicked_t callback) {
        Log.Writeln(Log.STEAM, "OnLobbyKicked");

        if (NTSettings.IsServer()) {
            DisconnectLobby();
            MainManager.UIManager.UINetworkConnectInfoPanelScript.SetNull();
        } else {
            DisconnectLobby();
            MainManager.UIManager.UINetworkConnectInfoPanelScript.SetNull();
        }
    }

    /// <summary>
    /// Destroys and removes the peer's connection if there is one, then tells the client manager by
    /// SteamID even when no connection was found.
    /// </summary>
    private static void DisconnectClient(ulong steamID) {
        NetworkConnection networkConnection = TryGetNetworkConnectionBySteamIDServer(steamID);
        if (networkConnection != null) {
            DestroyNetworkConnection(networkConnection);
            networkConnectionSteamClients.Remove(networkConnection);
        }
        MainManager.NetworkMainManager.NetworkClientManager.DisconnectNTClientSteam(steamID);
    }

    /// <summary>
    /// Only logs the invite; joining happens in OnGameLobbyJoinRequested.
    /// </summary>
    private static void OnLobbyInvite(LobbyInvite_t callback) {
        if (!SteamManager.Initialized) return;
        STUser stUserInviter = STUserManager.TryGetSTUser(callback.m_ulSteamIDUser);
        Log.Writeln(Log.STEAM, "You got an invite to " + (callback.m_ulGameID == 1200570ul ? "AColony" : "a game") + " from " + (stUserInviter == null ? "unknown" : stUserInviter.Name));
    }

    /// <summary>
    /// An invite to the current lobby is ignored. If another lobby is active, it is left first;
    /// DisconnectLobby zeroes SteamLobbyID, so the new ID must be assigned after that call, then
    /// joined.
    /// </summary>
    private static void OnGameLobbyJoinRequested(GameLobbyJoinRequested_t callback) {
        if (!SteamManager.Initialized) return;

        if (callback.m_steamIDLobby == SteamLobbyID) {
            Log.Writeln(Log.STEAM, "You are already in the lobby");
            return;
        }
        if (SteamLobbyID.m_SteamID != 0) {
            Log.Writeln(Log.STEAM, "Hint: you were already in another lobby");
            DisconnectLobby();
        }
        STUser stUserInviter = STUserManager.TryGetSTUser(callback.m_steamIDFriend.m_SteamID);
        SteamLobbyID = callback.m_steamIDLobby;
        Log.Writeln(Log.STEAM, "You answered the invite of " + (stUserInviter == null ? "unknown" : stUserInviter.Name));
        JoinLobby();
    }

    /// <summary>
    /// The result arrives later through OnLobbyCreated and OnLobbyEnter; the state is WAIT until
    /// then.
    /// </summary>
    public static void CreateLobby() {
        SteamMatchmaking.CreateLobby(IsLobbyPrivate ? ELobbyType.k_ELobbyTypePrivate : ELobbyType.k_ELobbyTypePublic, NTSettings.MAX_PLAYERS_STEAM);
        Log.Writeln(Log.STEAM, "You requested to create a lobby");
        SetConnectionState(CONNECTION_STATE.WAIT);
        UINetworkConnectInfoPanelScript.SetPanelTryConnectLobby();
    }

    /// <summary>
    /// Does nothing when Steam is not initialized. Both roles leave the lobby and reset: the server
    /// resets before stopping the host, the client stops its client before resetting. Pass false to
    /// keep a failure panel visible.
    /// </summary>
    public static void DisconnectLobby(bool setNetworkConnectionInfoPanelNull = true) {
        if (!SteamManager.Initialized) return;

        if (NTSettings.IsServer()) {
            SteamMatchmaking.LeaveLobby(SteamLobbyID);
            if (setNetworkConnectionInfoPanelNull) MainManager.UIManager.UINetworkConnectInfoPanelScript.SetNull();
            ResetToNull();
            MainManager.NetworkMainManager.TryStopHostSteam();
        } else {
            SteamMatchmaking.LeaveLobby(SteamLobbyID);
            MainManager.NetworkMainManager.TryStopClientSteam();
            if (setNetworkConnectionInfoPanelNull) MainManager.UIManager.UINetworkConnectInfoPanelScript.SetNull();
            ResetToNull();
        }
        Log.Writeln(Log.STEAM, "You leaved the lobby!");
    }

    /// <summary>
    /// Uses the current SteamLobbyID as it is; no check is made that a lobby exists.
    /// </summary>
    public static void InviteToLobby(STUser stUser) {
        Log.Writeln(Log.STEAM, "You invited " + stUser.Name + " to the lobby");
        SteamMatchmaking.InviteUserToLobby(SteamLobbyID, stUser.CSteamID);
    }

    /// <summary>
    /// SteamLobbyID must be set before calling; the outcome is delivered to OnLobbyEnter.
    /// </summary>
    public static void JoinLobby() {
        UINetworkConnectInfoPanelScript.SetPanelTryConnect();
        SteamMatchmaking.JoinLobby(SteamLobbyID);
        SetConnectionState(CONNECTION_STATE.WAIT);
    }

    /// <summary>
    /// The only writer of ConnectionState, so every state change refreshes the network panels.
    /// </summary>
    private static void SetConnectionState(CONNECTION_STATE connectionState) {
        ConnectionState = connectionState;
        ReInitUI();
    }

    /// <summary>
    /// The Steam sub-panel is refreshed first, then its parent network panel.
    /// </summary>
    private static void ReInitUI() {
        MainManager.UIManager.UIMainPanelScript.UINetworkPanelScript.UINetworkSteamPanelScript.ReInit();
        MainManager.UIManager.UIMainPanelScript.UINetworkPanelScript.ReInit();
    }

    private static void ReInitConnectionFailOnEnterLobby(EChatRoomEnterResponse reason) {
        UINetworkConnectInfoPanelScript.SetPanelSteamFailOnEnterLobby(reason);
    }

    private static void ReInitConnectionFailOnP2PSessionRequestTimeExpired() {
        UINetworkConnectInfoPanelScript.SetPanelSteamFailOnP2PSessionRequestTimeExpired();
    }
}
