/*
 * Runs the lobby registration handshake and keeps the client pools and ready states of server and
 * clients in step. StartNTClientRegisterServer admits a connection, adds it to the server pool and
 * sends NTMS_NTClientRegisterMain. The client adopts those settings and replies with
 * NTMC_NTClientRegisterMain, and the server then checks the version and answers with avatar,
 * finish and update messages. Every server-to-client message gets a per-recipient number from
 * CreateSequenzID. Client handlers give that number and the matching ...Action method to
 * NTSequenzedControllerClient.Execute. Most changes finish with UpdateUI refreshing the lobby
 * ready panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


public class NetworkClientManager : MonoBehaviour
{
    /// <summary>
    /// Sent to a rejected client in NTMS_NTClientRegisterInvalid; of these values, the code here
    /// sends WRONG_VERSION.
    /// </summary>
    public enum REGISTER_INVALID_REASON
    {
        UNKNOWN,
        MAX_PLAYERS_REACHED,
        WRONG_VERSION,
    };

    public NetworkMainServer NetworkMainServer;
    public NetworkMainClient NetworkMainClient;
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// One controller serves every client-side handler. The numbers it receives all come from the
    /// same per-recipient counter on the server, so every NTMS message to this client shares one
    /// sequence.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedControllerClient = new NTSequenzedControllerNormal();



    /// <summary>
    /// Every other method dereferences these three references, so this must run first.
    /// </summary>
    public void Init(NetworkMainServer networkMainServer, NetworkMainClient networkMainClient, NetworkMsgManager networkMsgManager)
    {
        this.NetworkMainServer = networkMainServer;
        this.NetworkMainClient = networkMainClient;
        this.NetworkMsgManager = networkMsgManager;
    }

    /// <summary>
    /// Resets only the client-side sequencing state; neither client pool is changed here.
    /// </summary>
    public void ResetToNull()
    {
        NTSequenzedControllerClient.ResetToNull();
    }





    /// <summary>
    /// The connection id becomes the ClientID, and id 0, the host's own connection, marks IsHost.
    /// steamID stays 0 outside Steam.
    /// </summary>
    public void StartNTClientRegisterServer(NetworkConnection networkConnection, ulong steamID = 0)
    {
        NTSettings.MAX_PLAYERS_LOBBY = NTSettings.IsSteam() ? NTSettings.MAX_PLAYERS_DIRECT : NTSettings.MAX_PLAYERS_DIRECT;
        // A full lobby or a lobby that has left the connecting menu is turned away by a plain
        // disconnect, with no invalid-reason message. Example: MAX_PLAYERS_LOBBY 4 with 4 pooled
        // clients gives 4 >= 4, so the connection is closed.
        if (NetworkMainServer.NTClientPool.NTClients.Count >= NTSettings.MAX_PLAYERS_LOBBY || !NTSettings.IS_IN_CONNECTING_MENU)
        {
            networkConnection.Disconnect();
            return;
        }

        // The name "unknown" and status REGISTER hold until the client's NTMC_NTClientRegisterMain
        // arrives and sets status CONNECTED.
        NTS_NTClientInfo nts_NTClientInfo = new NTS_NTClientInfo
        {
            SteamID = steamID,
            ClientID = networkConnection.connectionId,
            ClientName = "unknown",
            IsHost = networkConnection.connectionId == 0,
            Status = NTClient.STATUS.REGISTER,
        };

        NTS_LobbyInfo nts_LobbyInfo = new NTS_LobbyInfo
        {
            MaxPlayers = NTSettings.IsSteam() ? NTSettings.MAX_PLAYERS_DIRECT : NTSettings.MAX_PLAYERS_LOBBY
        };

        // The client must be in the pool before CreateSequenzID is called on it.
        NTClient ntClient = NetworkMainServer.NTClientPool.AddNTClient(networkConnection, nts_NTClientInfo);
        NetworkMsgManager.SendMsgToClient(ntClient.NetworkConnection, new NTMS_NTClientRegisterMain
        {
            SequenzID = ntClient.CreateSequenzID(),
            ConnectingValid = true,
            MenuMode = NTSettings.MenuMode,
            NTS_NTClientInfo = nts_NTClientInfo,
            NTS_LobbyInfo = nts_LobbyInfo,
        });


        // The host's own connection becomes MainNTClient. In single player its ready state is set
        // here directly from AreAllClientsReadyCreate.
        if (ntClient.ID == 0)
        {
            NetworkMainServer.NTClientPool.MainNTClient = ntClient;
            if (NTSettings.IsSinglePlayer())
                NetworkMainServer.NTClientPool.MainNTClient.StatusReady = MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyCreate ? NTClient.STATUS_READY.READY_IN_GAME : NTClient.STATUS_READY.READY_NETWORK;
        }

        // New and existing players learn of each other both ways. The new player also receives
        // every existing avatar. Its own avatar is sent only after it finishes registering.
        foreach (var ntClientOther in NetworkMainServer.NTClientPool.NTClients)
        {
            if (ntClientOther.Value.ID != ntClient.ID)
            {
                NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientAdd
                {
                    SequenzID = ntClientOther.Value.CreateSequenzID(),
                    NTS_NTClientInfo = ntClient.ConvertToNTS(),
                }); //Add new player for other players.

                NetworkMsgManager.SendMsgToClient(ntClient.NetworkConnection, new NTMS_NTClientAdd
                {
                    SequenzID = ntClient.CreateSequenzID(),
                    NTS_NTClientInfo = ntClientOther.Value.ConvertToNTS(),
                }); //Add other players for new player.
                NetworkMsgManager.SendMsgToClient(ntClient.NetworkConnection, new NTMS_NTClientUpdateAvatar
                {
                    SequenzID = ntClient.CreateSequenzID(),
                    ClientID = ntClientOther.Value.ID,
                    NTS_Image = NTS_Image.ConvertFrom(ntClientOther.Value.Avatar),
                }, 3); //Add avatars of other players for new player.
            }
        }

        // The pool changed, so the three all-ready flags are recomputed; the new client's state
        // can clear them.
        RecheckReadyStatesServer();
        UpdateUI();
    }

    /// <summary>
    /// Looks the client up again by ID, so an NTClient that is no longer pooled is ignored. The
    /// client is only disconnected here and is not removed from the pool.
    /// </summary>
    public void KickNTClient(NTClient ntClient)
    {
        if (ntClient == null)
            return;

        NTClient kickedNTClient = NetworkMainServer.NTClientPool.GetClientByID(ntClient.ID);
        if (kickedNTClient == null)
            return;

        kickedNTClient.NetworkConnection.Disconnect();
    }

    public void DisconnectNTClientSteam(UInt64 steamID)
    {
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientBySteamID(steamID);
        if (ntClient != null)
            DestroyNTClient(ntClient.NetworkConnection);
    }

    /// <summary>
    /// The name change is broadcast to every pooled client, including the renamed one.
    /// </summary>
    public void TryUpdateNTClientServer(UInt64 steamID, String name)
    {
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientBySteamID(steamID);
        if (ntClient == null)
            return;

        ntClient.Name = name;
        foreach (KeyValuePair<Int32, NTClient> ntClientOther in NetworkMainServer.NTClientPool.NTClients)
            NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientUpdate
            {
                SequenzID = ntClientOther.Value.CreateSequenzID(),
                NTS_NTClientInfo = ntClient.ConvertToNTS(),
            });
    }

    public void TryUpdateNTClientAvatarServer(UInt64 steamID, Sprite avatar)
    {
        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientBySteamID(steamID);
        if (ntClient == null)
            return;

        ntClient.Avatar = avatar;
        foreach (KeyValuePair<Int32, NTClient> ntClientOther in NetworkMainServer.NTClientPool.NTClients)
            NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientUpdateAvatar
            {
                SequenzID = ntClientOther.Value.CreateSequenzID(),
                ClientID = ntClient.ID,
                NTS_Image = NTS_Image.ConvertFrom(ntClient.Avatar),
            }, 3);
    }








    /// <summary>
    /// Outside the connecting menu an error panel is chosen by phase: loaded scene first, then
    /// loading screen, else main menu. Inside the menu the lobby is left without an error panel.
    /// </summary>
    public void TryDisconnectFromClientOpenPanel(NetworkConnection networkConnection)
    {
        if (!NTSettings.IS_IN_CONNECTING_MENU)
        {
            if (NTSettings.IS_SCENE_LOADED)
                UINetworkConnectInfoPanelScript.SetPanelErrorOccuredClientDisconnectInGame();
            else if (NTSettings.IS_LOADING_GAME_SERVER || NTSettings.IS_LOADING_GAME_CLIENT)
                UINetworkConnectInfoPanelScript.SetPanelErrorOccuredClientDisconnectLoadingScreen();
            else
                UINetworkConnectInfoPanelScript.SetPanelErrorOccuredClientDisconnectMainMenu();
            return;
        }

        STNetworkManager.DisconnectLobby(true);
        MainManager.UIManager.UINetworkReadyInfoPanelScript.SetNull();
    }


    /// <summary>
    /// The host's ready state drops to NULL on every call, even when the client is not removed
    /// afterwards.
    /// </summary>
    public void DestroyNTClient(NetworkConnection networkConnection)
    {
        SetReadyNullServerHost();
        // A known client leaving outside the connecting menu only triggers an error panel. It
        // stays in the pool and no remove message is sent.
        if (!NTSettings.IS_IN_CONNECTING_MENU && NetworkMainServer.NTClientPool.NTClients.ContainsKey(networkConnection.connectionId))
        {
            if (NTSettings.IS_SCENE_LOADED)
                UINetworkConnectInfoPanelScript.SetPanelErrorOccuredClientDisconnectInGame();
            else if (NTSettings.IS_LOADING_GAME_SERVER || NTSettings.IS_LOADING_GAME_CLIENT)
                UINetworkConnectInfoPanelScript.SetPanelErrorOccuredClientDisconnectLoadingScreen();
            else
                UINetworkConnectInfoPanelScript.SetPanelErrorOccuredClientDisconnectMainMenu();
            return;
        }

        NTClient ntClient = NetworkMainServer.NTClientPool.RemoveNTClient(networkConnection.connectionId);
        // An unknown connection id yields null, so nothing is broadcast.
        if (ntClient == null)
            return;

        // The removed client is no longer pooled, so only the remaining clients are told.
        foreach (KeyValuePair<Int32, NTClient> ntClientOther in NetworkMainServer.NTClientPool.NTClients)
            NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientRemove
            {
                SequenzID = ntClientOther.Value.CreateSequenzID(),
                ClientID = ntClient.ID
            });
    }


    //NetworkMessage:

    public void OnNTMS_NTClientRegisterMain(NTMS_NTClientRegisterMain ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientRegisterMainAction);
    }
    public void OnNTMS_NTClientRegisterMainAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        NTMS_NTClientRegisterMain ntMsg = (NTMS_NTClientRegisterMain)msg;
        // The client adopts the host's lobby size and menu mode before building its pool.
        NTSettings.MAX_PLAYERS_LOBBY = ntMsg.NTS_LobbyInfo.MaxPlayers;
        NTSettings.MenuMode = ntMsg.MenuMode;


        // The host entry is built on the incoming connection, and the local main client from the
        // server-assigned info. The name is then replaced with the locally configured one.
        NetworkMainClient.NTClientPool.CreateHostNTClient(msgInfo.NetworkConnection);
        NetworkMainClient.NTClientPool.CreateMainNTClient(null, ntMsg.NTS_NTClientInfo);
        NetworkMainClient.NTClientPool.MainNTClient.Name = NTSettings.IsSteam() ? NTSettings.NT_NAME_STEAM : NTSettings.NT_NAME_DIRECT;

        if (NTSettings.IsSinglePlayer())
            NetworkMainServer.NTClientPool.MainNTClient.StatusReady = MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyCreate ? NTClient.STATUS_READY.READY_IN_GAME : NTClient.STATUS_READY.READY_NETWORK;


        if (NTSettings.IsSteam())
        {
            STUser steamUser = STUserManager.TryGetSTUser(NetworkMainClient.NTClientPool.MainNTClient.SteamID);
            if (steamUser != null)
                NetworkMainClient.NTClientPool.MainNTClient.Avatar = steamUser.SpriteAvatarMedium;
        }
        else
        {
            // The configured avatar index is used only when it lies inside the list. Example: with
            // 3 avatars, index 3 leaves the avatar unset.
            if (NTSettings.NT_AVATAR_ID >= 0 && NTSettings.NT_AVATAR_ID < MainManager.Constants.AC_AVATARS.Count)
                NetworkMainClient.NTClientPool.MainNTClient.Avatar = MainManager.Constants.AC_AVATARS[NTSettings.NT_AVATAR_ID];
        }

        // The owner ID is the server-assigned ClientID, not a local value.
        NTSettings.SetMainOwnerID(NetworkMainClient.NTClientPool.MainNTClient.ID);


        // Sends back the local info with the local name. The server reads the version from this
        // reply.
        NetworkMsgManager.SendMsgToHost(new NTMC_NTClientRegisterMain
        {
            NTS_NTClientInfo = NetworkMainClient.NTClientPool.MainNTClient.ConvertToNTS(),
        });


        UpdateUI();
        // Single player skips switching the main menu mode.
        if (!NTSettings.IsSinglePlayer())
            MainManager.UIManager.UIMainPanelScript.SetMainMenuMode(ntMsg.MenuMode == NTSettings.MENU_MODE.NEW_GAME ? UIMainPanelScript.MAIN_MENU_MODE.NEW_GAME : UIMainPanelScript.MAIN_MENU_MODE.LOAD_GAME);

        Log.Writeln(Log.NTWORK, "NTClient created: " + msgInfo.ID + " NTClientsCount: " + NetworkMainClient.NTClientPool.NTClients.Count);
    }

    /// <summary>
    /// Server side of the handshake. Only clients already added by StartNTClientRegisterServer are
    /// processed.
    /// </summary>
    public void OnNTMC_NTClientRegisterMain(NTMC_NTClientRegisterMain ntMsg, NTMsgInfo msgInfo) //Server function
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);

        NTClient registeredNTClient = NetworkMainServer.NTClientPool.GetClientByID(msgInfo.ID);
        if (registeredNTClient == null)
            return;

        NTS_NTClientInfo registeredInfo = registeredNTClient.ConvertToNTS();
        // The client's ClientID, SteamID and IsHost are replaced with the server's record, so
        // these three fields never come from the reply.
        ntMsg.NTS_NTClientInfo.ClientID = registeredInfo.ClientID;
        ntMsg.NTS_NTClientInfo.SteamID = registeredInfo.SteamID;
        ntMsg.NTS_NTClientInfo.IsHost = registeredInfo.IsHost;

        ntMsg.NTS_NTClientInfo.Status = NTClient.STATUS.CONNECTED;
        NTClient ntClient = NetworkMainServer.NTClientPool.UpdateNTClient(ntMsg.NTS_NTClientInfo);
        if (ntClient == null)
            return;

        // Without Steam the server gives the joined player the first built-in avatar, whatever
        // index the client uses locally.
        if (NTSettings.IsSteam())
        {
            STUser steamUser = STUserManager.TryGetSTUser(ntClient.SteamID);
            if (steamUser != null)
                ntClient.Avatar = steamUser.SpriteAvatarMedium;
        }
        else
            ntClient.Avatar = MainManager.Constants.AC_AVATARS[0];

        // A version mismatch sends the reason first and then removes the client through
        // DestroyNTClient.
        if (ntMsg.NTS_NTClientInfo.Version != Settings.GetVersionStr())
        {
            NetworkMsgManager.SendMsgToClient(ntClient.NetworkConnection, new NTMS_NTClientRegisterInvalid
            {
                Reason = REGISTER_INVALID_REASON.WRONG_VERSION,
            });
            DestroyNTClient(ntClient.NetworkConnection);
            return;
        }


        // The joined player gets its own avatar before RegisterFinished, and both draw from its
        // sequence in this order.
        NetworkMsgManager.SendMsgToClient(ntClient.NetworkConnection, new NTMS_NTClientUpdateAvatar
        {
            SequenzID = ntClient.CreateSequenzID(),
            ClientID = ntClient.ID,
            NTS_Image = NTS_Image.ConvertFrom(ntClient.Avatar),
        }, 3); //Update avatar for joined player.

        NetworkMsgManager.SendMsgToClient(ntClient.NetworkConnection, new NTMS_NTClientRegisterFinished
        {
            SequenzID = ntClient.CreateSequenzID(),
            NTS_NTClientInfo = ntClient.ConvertToNTS()
        });


        // The joined player is skipped here because it already received its avatar and final info
        // above.
        foreach (KeyValuePair<Int32, NTClient> ntClientOther in NetworkMainServer.NTClientPool.NTClients) 
            if (ntClientOther.Value != ntClient)
            {
                NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientUpdateAvatar
                {
                    SequenzID = ntClientOther.Value.CreateSequenzID(),
                    ClientID = ntClient.ID,
                    NTS_Image = NTS_Image.ConvertFrom(ntClient.Avatar),
                }, 3); //Update avatar of joined player for other players.

                NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientUpdate
                {
                    SequenzID = ntClientOther.Value.CreateSequenzID(),
                    NTS_NTClientInfo = ntClient.ConvertToNTS(),
                }); //Update name of joined player for other players.
            }
    }

    /// <summary>
    /// This message carries no sequence number, so it bypasses the controller. It shows the reason
    /// and resets the whole network state.
    /// </summary>
    public void OnNTMS_NTClientRegisterInvalid(NTMS_NTClientRegisterInvalid ntMsg, NTMsgInfo msgInfo)
    {
        UINetworkConnectInfoPanelScript.SetPanelErrorOccuredClientRegisterInvalid(ntMsg.Reason);
        MainManager.NetworkMainManager.ResetToNull();
    }

    public void OnNTMS_NTClientRegisterFinished(NTMS_NTClientRegisterFinished ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientRegisterFinishedAction);
    }
    /// <summary>
    /// The finish message brings the server's final info, with status CONNECTED, before the client
    /// is marked connected.
    /// </summary>
    public void OnNTMS_NTClientRegisterFinishedAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        NTMS_NTClientRegisterFinished ntMsg = (NTMS_NTClientRegisterFinished)msg;
        NetworkMainClient.NTClientPool.UpdateNTClient(ntMsg.NTS_NTClientInfo);
        MainManager.NetworkMainManager.SetClientConnected();
        UpdateUI();
    }



    public void OnNTMS_NTClientAdd(NTMS_NTClientAdd ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientAddAction);
    }
    public void OnNTMS_NTClientAddAction(NTMessageBase msg, NTMsgInfo msgInfo) 
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        NTMS_NTClientAdd ntMsg = (NTMS_NTClientAdd)msg;
        // Each remote entry on the client is stored with the connection to the host, because that
        // is the only connection a client has.
        NetworkMainClient.NTClientPool.AddNTClient(msgInfo.NetworkConnection, ntMsg.NTS_NTClientInfo);

        Log.Writeln(Log.NTWORK, "NTClient created: " + msgInfo.ID + " NTClientsCount: " + NetworkMainClient.NTClientPool.NTClients.Count);

        UpdateUI();
    }



    public void OnNTMS_NTClientRemove(NTMS_NTClientRemove ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientRemoveAction);
    }
    public void OnNTMS_NTClientRemoveAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        NTMS_NTClientRemove ntMsg = (NTMS_NTClientRemove)msg;
        NetworkMainClient.NTClientPool.RemoveNTClient(ntMsg.ClientID);

        // msgInfo.ID is the sender's id, not the removed ClientID.
        Log.Writeln(Log.NTWORK, "NTClient removed: " + msgInfo.ID + " NTClientsCount: " + NetworkMainClient.NTClientPool.NTClients.Count);

        UpdateUI();
    }

    public void OnNTMS_NTClientUpdate(NTMS_NTClientUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientUpdateAction);
    }
    public void OnNTMS_NTClientUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        NTMS_NTClientUpdate ntMsg = (NTMS_NTClientUpdate)msg;
        NetworkMainClient.NTClientPool.UpdateNTClient(ntMsg.NTS_NTClientInfo);

        UpdateUI();
    }

    public void OnNTMS_NTClientUpdateAvatar(NTMS_NTClientUpdateAvatar ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientUpdateAvatarAction);
    }
    public void OnNTMS_NTClientUpdateAvatarAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);

        NTMS_NTClientUpdateAvatar ntMsg = (NTMS_NTClientUpdateAvatar)msg;
        NetworkMainClient.NTClientPool.UpdateNTClientAvator(ntMsg.ClientID, ntMsg.NTS_Image);

        UpdateUI();
    }

    /// <summary>
    /// Ready changes are ignored while the server is loading the game. READY_NETWORK is accepted
    /// only in the connecting menu.
    /// </summary>
    public void OnNTMC_NTClientStatusReadyChange(NTMC_NTClientStatusReadyChange ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        if (NTSettings.IS_LOADING_GAME_SERVER)
            return;
        if (ntMsg.StatusReady == NTClient.STATUS_READY.READY_NETWORK && !NTSettings.IS_IN_CONNECTING_MENU)
            return;

        NTClient ntClient = NetworkMainServer.NTClientPool.GetClientByID(msgInfo.ID);
        if (ntClient == null)
            return;
        ntClient.StatusReady = ntMsg.StatusReady;

        // The change is echoed to every client, including the sender, whose waiting flag is
        // cleared when the echo arrives.
        foreach (KeyValuePair<Int32, NTClient> ntClientOther in NetworkMainServer.NTClientPool.NTClients)
            NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientStatusReadyChange
            {
                SequenzID = ntClientOther.Value.CreateSequenzID(),
                ClientID = ntClient.ID,
                StatusReady = ntClient.StatusReady
            });

        RecheckReadyStatesServer();
        UpdateUI();
    }

    /// <summary>
    /// All three flags start true, and any client in a different state clears the flag. Example:
    /// one client READY_NETWORK and one READY_CREATE leave all three false. With an empty pool all
    /// three stay true.
    /// </summary>
    private void RecheckReadyStatesServer()
    {
        MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyCreate = true;
        MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyLoad = true;
        MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyNetwork = true;
        foreach (var ntc in NetworkMainServer.NTClientPool.NTClients)
        {
            if (ntc.Value.StatusReady != NTClient.STATUS_READY.READY_CREATE)
                MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyCreate = false;
            if (ntc.Value.StatusReady != NTClient.STATUS_READY.READY_LOAD)
                MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyLoad = false;
            if (ntc.Value.StatusReady != NTClient.STATUS_READY.READY_NETWORK)
                MainManager.NetworkMainManager.NetworkMainLoadManager.AreAllClientsReadyNetwork = false;
        }
    }

    /// <summary>
    /// On the server, the host sends NULL through the normal client-to-host path so other players
    /// are told. It also sets the state locally in case the handler ignores the message, for
    /// example while loading.
    /// </summary>
    public void SetReadyNullServerHost()
    {
        if (!NTSettings.IsServer())
            return;

        if (NetworkMainServer.NTClientPool.MainNTClient != null)
        {
            NetworkMsgManager.SendMsgToHost(new NTMC_NTClientStatusReadyChange
            {
                StatusReady = NTClient.STATUS_READY.NULL,
            });
            NetworkMainServer.NTClientPool.MainNTClient.StatusReady = NTClient.STATUS_READY.NULL;
        }
    }

    public void OnNTMS_NTClientStatusReadyChange(NTMS_NTClientStatusReadyChange ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientStatusReadyChangeAction);
    }
    public void OnNTMS_NTClientStatusReadyChangeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NTMS_NTClientStatusReadyChange ntMsg = (NTMS_NTClientStatusReadyChange)msg;
        NTClient ntClient = NetworkMainClient.NTClientPool.GetClientByID(ntMsg.ClientID);
        ntClient.StatusReady = ntMsg.StatusReady;
        // Confirmation from the server ends the wait that began when this client requested the
        // change.
        ntClient.StatusReadyChangeWaiting = false;

        UpdateUI();
    }



    /// <summary>
    /// The server applies the finish locally, then sends it to every pooled client, including the
    /// host's own entry.
    /// </summary>
    public void StartConnectionMenuFinish()
    {
        NTS_NTClientConnectionMenuFinished nts;
        nts = new NTS_NTClientConnectionMenuFinished();
        NTSNTClientConnectionMenuFinshed(nts);

        foreach (KeyValuePair<Int32, NTClient> ntClientOther in NetworkMainServer.NTClientPool.NTClients)
            NetworkMsgManager.SendMsgToClient(ntClientOther.Value.NetworkConnection, new NTMS_NTClientConnectionMenuFinished
            {
                SequenzID = ntClientOther.Value.CreateSequenzID(),
                NTS_NTClientConnectionMenuFinished = nts,
            });
    }

    public void OnNTMS_NTClientConnectionMenuFinished(NTMS_NTClientConnectionMenuFinished ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerClient.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NTClientConnectionMenuFinishedAction);
    }
    public void OnNTMS_NTClientConnectionMenuFinishedAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NTMS_NTClientConnectionMenuFinished ntMsg = (NTMS_NTClientConnectionMenuFinished)msg;
        NTSNTClientConnectionMenuFinshed(ntMsg.NTS_NTClientConnectionMenuFinished);
    }

    /// <summary>
    /// Leaving the connecting menu makes StartNTClientRegisterServer reject new connections and
    /// OnNTMC_NTClientStatusReadyChange ignore READY_NETWORK. It then opens the new-game or
    /// load-game panel according to MenuMode.
    /// </summary>
    private void NTSNTClientConnectionMenuFinshed(NTS_NTClientConnectionMenuFinished nts)
    {
        NTSettings.IS_IN_CONNECTING_MENU = false;
        if (NTSettings.MenuMode == NTSettings.MENU_MODE.NEW_GAME)
        {
            MainManager.StartNewGamePanel();
        }
        else
        {
            MainManager.StartLoadGamePanel();
        }
    }




    /// <summary>
    /// Refreshes the network list and all three ready panels on every call, whichever panel is
    /// visible.
    /// </summary>
    private void UpdateUI()
    {
        MainManager.UIManager.UIMainPanelScript.UINetworkPanelScript.ReInitNTClients();
        MainManager.UIManager.UIMainPanelScript.UINetworkPanelScript.UINetworkReadyPanelScript.UpdateFromNTClients();

        MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameReadyPanelScript.UpdateFromNTClients();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.UISaveLoadReadyPanelScript.UpdateFromNTClients();
    }
}
