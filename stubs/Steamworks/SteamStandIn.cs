// Stand-in for the Steamworks.NET library (Steamworks): SteamStandIn, the local "Steam" the other stand-in classes
// talk to. It is not part of the real library: it keeps the signed-in users, the lobbies and the callbacks waiting for
// SteamAPI.RunCallbacks, all in this process. Tests use its public members to add a second local user (a second game
// instance on this machine), to switch which user the Steam calls act for, and to accept a lobby invite the way a
// player would in the Steam overlay.
using System;
using System.Collections.Generic;
using System.IO;

namespace Steamworks
{
    public static class SteamStandIn
    {
        private const ulong FirstUserID = 76561197960265728UL;   // individual account ids start here
        private const ulong FirstLobbyID = 0x0186000000000000UL; // chat-room ids start here

        private static readonly Dictionary<ulong, SteamLocalUser> users = new Dictionary<ulong, SteamLocalUser>();
        private static readonly Dictionary<ulong, SteamLocalLobby> lobbies = new Dictionary<ulong, SteamLocalLobby>();
        private static ulong currentUserID;
        private static ulong lastLobbyNumber;
        private static ulong lastCallNumber;

        /// <summary>App id sent with lobby invites; SteamAPI.Init reads it from steam_appid.txt when that file exists.</summary>
        public static ulong AppID;

        /// <summary>The user the Steam calls act for. The first use signs in the machine's user.</summary>
        public static CSteamID CurrentUser
        {
            get { return new CSteamID(Me.ID); }
            set
            {
                if (!users.ContainsKey(value.m_SteamID)) throw new ArgumentException("No local Steam user " + value);
                currentUserID = value.m_SteamID;
            }
        }

        /// <summary>Signs in another local user (for a second game instance) and returns its id; CurrentUser stays.</summary>
        public static CSteamID CreateLocalUser(string name)
        {
            SteamLocalUser user = new SteamLocalUser(FirstUserID + (ulong)users.Count + 1, name);
            users.Add(user.ID, user);
            return new CSteamID(user.ID);
        }

        /// <summary>The current user accepts an invite to the lobby, as in the Steam overlay: the game gets
        /// GameLobbyJoinRequested_t. False if the user has no invite to that lobby.</summary>
        public static bool AcceptLobbyInvite(CSteamID lobbyID)
        {
            if (!Me.Invites.TryGetValue(lobbyID.m_SteamID, out ulong inviterID)) return false;
            Post(Me, new GameLobbyJoinRequested_t { m_steamIDLobby = lobbyID, m_steamIDFriend = new CSteamID(inviterID) });
            return true;
        }

        /// <summary>The lobbies the current user has an invite to (to accept one with AcceptLobbyInvite).</summary>
        public static List<CSteamID> GetLobbyInvites()
        {
            List<CSteamID> invites = new List<CSteamID>();
            foreach (ulong lobbyID in Me.Invites.Keys) invites.Add(new CSteamID(lobbyID));
            return invites;
        }

        internal static SteamLocalUser Me
        {
            get
            {
                if (users.Count == 0) currentUserID = CreateLocalUser(Environment.UserName).m_SteamID;
                return users[currentUserID];
            }
        }

        /// <summary>The signed-in users other than the current one, in the order they signed in.</summary>
        internal static List<SteamLocalUser> OtherUsers()
        {
            SteamLocalUser me = Me;
            List<SteamLocalUser> others = new List<SteamLocalUser>();
            foreach (SteamLocalUser user in users.Values) if (user != me) others.Add(user);
            return others;
        }

        internal static SteamLocalUser FindUser(CSteamID id)
        {
            users.TryGetValue(id.m_SteamID, out SteamLocalUser user);
            return user;
        }

        internal static SteamLocalLobby FindLobby(CSteamID id)
        {
            lobbies.TryGetValue(id.m_SteamID, out SteamLocalLobby lobby);
            return lobby;
        }

        internal static SteamLocalLobby NewLobby(ELobbyType type, int maxMembers, SteamLocalUser owner)
        {
            SteamLocalLobby lobby = new SteamLocalLobby(FirstLobbyID + ++lastLobbyNumber, type, maxMembers, owner.ID);
            lobbies.Add(lobby.ID, lobby);
            return lobby;
        }

        internal static void RemoveLobby(SteamLocalLobby lobby)
        {
            lobbies.Remove(lobby.ID);
        }

        internal static SteamAPICall_t NewCall()
        {
            return new SteamAPICall_t(++lastCallNumber);
        }

        /// <summary>Queues a callback for the user; the user's next SteamAPI.RunCallbacks hands it to its Callback&lt;T&gt;s.</summary>
        internal static void Post<T>(SteamLocalUser user, T data) where T : struct
        {
            ulong userID = user.ID;
            user.Callbacks.Add(() => Callback<T>.Dispatch(userID, data));
        }

        internal static void ReadAppID()
        {
            if (AppID != 0 || !File.Exists("steam_appid.txt")) return;
            ulong.TryParse(File.ReadAllText("steam_appid.txt").Trim(), out AppID);
        }
    }
}
