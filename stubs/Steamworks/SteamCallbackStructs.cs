// Stand-in for the Steamworks.NET library (Steamworks): the callback structs Steam hands to Callback<T> handlers,
// with the fields the game reads.
namespace Steamworks
{
    public struct LobbyCreated_t
    {
        public EResult m_eResult;
        public ulong m_ulSteamIDLobby;
    }

    public struct LobbyEnter_t
    {
        public ulong m_ulSteamIDLobby;
        public bool m_bLocked;
        /// <summary>An EChatRoomEnterResponse value; 1 is success.</summary>
        public uint m_EChatRoomEnterResponse;
    }

    public struct LobbyInvite_t
    {
        public ulong m_ulSteamIDUser;
        public ulong m_ulSteamIDLobby;
        public ulong m_ulGameID;
    }

    public struct LobbyKicked_t
    {
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDAdmin;
        public byte m_bKickedDueToDisconnect;
    }

    public struct LobbyChatUpdate_t
    {
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDUserChanged;
        public ulong m_ulSteamIDMakingChange;
        /// <summary>EChatMemberStateChange flags.</summary>
        public uint m_rgfChatMemberStateChange;
    }

    public struct GameLobbyJoinRequested_t
    {
        public CSteamID m_steamIDLobby;
        public CSteamID m_steamIDFriend;
    }

    public struct P2PSessionRequest_t
    {
        public CSteamID m_steamIDRemote;
    }

    public struct P2PSessionConnectFail_t
    {
        public CSteamID m_steamIDRemote;
        /// <summary>An EP2PSessionError value.</summary>
        public byte m_eP2PSessionError;
    }

    public struct PersonaStateChange_t
    {
        public ulong m_ulSteamID;
        public EPersonaChange m_nChangeFlags;
    }

    /// <summary>What SteamNetworking.GetP2PSessionState tells about a session with one user.</summary>
    public struct P2PSessionState_t
    {
        public byte m_bConnectionActive;
        public byte m_bConnecting;
        public byte m_eP2PSessionError;
        public int m_nPacketsQueuedForSend;
    }

    /// <summary>Handle of an asynchronous Steam call (CreateLobby, JoinLobby).</summary>
    public struct SteamAPICall_t
    {
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0);

        public ulong m_SteamAPICall;

        public SteamAPICall_t(ulong value)
        {
            m_SteamAPICall = value;
        }
    }
}
