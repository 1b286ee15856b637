// Stand-in for the Steamworks.NET library (Steamworks): SteamMatchmaking, lobbies of the local Steam. Lobbies live
// in this process; creating, joining, leaving and inviting queue the callbacks Steam would send (LobbyCreated_t,
// LobbyEnter_t, LobbyChatUpdate_t, LobbyInvite_t) to the users concerned.
namespace Steamworks
{
    public static class SteamMatchmaking
    {
        private const int MaxLobbyMembers = 250;

        public static SteamAPICall_t CreateLobby(ELobbyType lobbyType, int maxMembers)
        {
            SteamLocalUser me = SteamStandIn.Me;
            if (maxMembers < 1 || maxMembers > MaxLobbyMembers)
            {
                SteamStandIn.Post(me, new LobbyCreated_t { m_eResult = EResult.k_EResultInvalidParam });
                return SteamStandIn.NewCall();
            }
            SteamLocalLobby lobby = SteamStandIn.NewLobby(lobbyType, maxMembers, me);
            SteamStandIn.Post(me, new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = lobby.ID });
            SteamStandIn.Post(me, new LobbyEnter_t
            {
                m_ulSteamIDLobby = lobby.ID,
                m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess
            });
            return SteamStandIn.NewCall();
        }

        /// <summary>Joins a lobby of this machine. Private and invisible lobbies need an invite.</summary>
        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
        {
            SteamLocalUser me = SteamStandIn.Me;
            SteamLocalLobby lobby = SteamStandIn.FindLobby(steamIDLobby);
            EChatRoomEnterResponse response = EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
            if (lobby == null) response = EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
            else if (!lobby.Members.Contains(me.ID))
            {
                bool needsInvite = lobby.Type == ELobbyType.k_ELobbyTypePrivate || lobby.Type == ELobbyType.k_ELobbyTypeInvisible;
                if (needsInvite && !me.Invites.ContainsKey(lobby.ID)) response = EChatRoomEnterResponse.k_EChatRoomEnterResponseNotAllowed;
                else if (lobby.Members.Count >= lobby.MaxMembers) response = EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
                else
                {
                    me.Invites.Remove(lobby.ID);
                    NotifyMembers(lobby, me.ID, EChatMemberStateChange.k_EChatMemberStateChangeEntered);
                    lobby.Members.Add(me.ID);
                }
            }
            SteamStandIn.Post(me, new LobbyEnter_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_EChatRoomEnterResponse = (uint)response });
            return SteamStandIn.NewCall();
        }

        public static void LeaveLobby(CSteamID steamIDLobby)
        {
            SteamLocalLobby lobby = SteamStandIn.FindLobby(steamIDLobby);
            if (lobby != null) RemoveMember(lobby, SteamStandIn.Me, EChatMemberStateChange.k_EChatMemberStateChangeLeft);
        }

        /// <summary>Sends an invite to a user signed in on this machine; false for anyone else or when the
        /// current user is not in the lobby.</summary>
        public static bool InviteUserToLobby(CSteamID steamIDLobby, CSteamID steamIDInvitee)
        {
            SteamLocalUser me = SteamStandIn.Me;
            SteamLocalLobby lobby = SteamStandIn.FindLobby(steamIDLobby);
            SteamLocalUser invitee = SteamStandIn.FindUser(steamIDInvitee);
            if (lobby == null || invitee == null || invitee == me || !lobby.Members.Contains(me.ID)) return false;
            invitee.Invites[lobby.ID] = me.ID;
            SteamStandIn.Post(invitee, new LobbyInvite_t { m_ulSteamIDUser = me.ID, m_ulSteamIDLobby = lobby.ID, m_ulGameID = SteamStandIn.AppID });
            return true;
        }

        /// <summary>Only a member sees the owner; others get Nil.</summary>
        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby)
        {
            SteamLocalLobby lobby = LobbyOfMine(steamIDLobby);
            return lobby == null ? CSteamID.Nil : new CSteamID(lobby.Owner);
        }

        /// <summary>Only a member sees the members; others get 0.</summary>
        public static int GetNumLobbyMembers(CSteamID steamIDLobby)
        {
            SteamLocalLobby lobby = LobbyOfMine(steamIDLobby);
            return lobby == null ? 0 : lobby.Members.Count;
        }

        public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember)
        {
            SteamLocalLobby lobby = LobbyOfMine(steamIDLobby);
            if (lobby == null || iMember < 0 || iMember >= lobby.Members.Count) return CSteamID.Nil;
            return new CSteamID(lobby.Members[iMember]);
        }

        private static SteamLocalLobby LobbyOfMine(CSteamID steamIDLobby)
        {
            SteamLocalLobby lobby = SteamStandIn.FindLobby(steamIDLobby);
            return lobby != null && lobby.Members.Contains(SteamStandIn.Me.ID) ? lobby : null;
        }

        /// <summary>Takes the user out of the lobby and tells the others; ownership passes to the member who
        /// joined next, and an empty lobby is gone.</summary>
        internal static void RemoveMember(SteamLocalLobby lobby, SteamLocalUser user, EChatMemberStateChange change)
        {
            if (!lobby.Members.Remove(user.ID)) return;
            if (lobby.Members.Count == 0)
            {
                SteamStandIn.RemoveLobby(lobby);
                return;
            }
            if (lobby.Owner == user.ID) lobby.Owner = lobby.Members[0];
            NotifyMembers(lobby, user.ID, change);
        }

        private static void NotifyMembers(SteamLocalLobby lobby, ulong changedUserID, EChatMemberStateChange change)
        {
            foreach (ulong memberID in lobby.Members)
            {
                SteamLocalUser member = SteamStandIn.FindUser(new CSteamID(memberID));
                SteamStandIn.Post(member, new LobbyChatUpdate_t
                {
                    m_ulSteamIDLobby = lobby.ID,
                    m_ulSteamIDUserChanged = changedUserID,
                    m_ulSteamIDMakingChange = changedUserID,
                    m_rgfChatMemberStateChange = (uint)change
                });
            }
        }
    }
}
