// Stand-in for the Steamworks.NET library (Steamworks): the enums the game reads from Steam's answers.
using System;

namespace Steamworks
{
    /// <summary>
    /// Only some of Steam's result codes are named here; Steamworks.NET's EResult names many more,
    /// with the same numbers for these.
    /// </summary>
    public enum EResult
    {
        k_EResultNone = 0,
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultNoConnection = 3,
        k_EResultInvalidParam = 8,
        k_EResultAccessDenied = 15,
        k_EResultTimeout = 16,
        k_EResultLimitExceeded = 25,
    }

    public enum ELobbyType
    {
        k_ELobbyTypePrivate = 0,
        k_ELobbyTypeFriendsOnly = 1,
        k_ELobbyTypePublic = 2,
        k_ELobbyTypeInvisible = 3,
    }

    public enum EChatRoomEnterResponse
    {
        k_EChatRoomEnterResponseSuccess = 1,
        k_EChatRoomEnterResponseDoesntExist = 2,
        k_EChatRoomEnterResponseNotAllowed = 3,
        k_EChatRoomEnterResponseFull = 4,
        k_EChatRoomEnterResponseError = 5,
        k_EChatRoomEnterResponseBanned = 6,
    }

    [Flags]
    public enum EChatMemberStateChange
    {
        k_EChatMemberStateChangeEntered = 0x0001,
        k_EChatMemberStateChangeLeft = 0x0002,
        k_EChatMemberStateChangeDisconnected = 0x0004,
        k_EChatMemberStateChangeKicked = 0x0008,
        k_EChatMemberStateChangeBanned = 0x0010,
    }

    public enum EP2PSend
    {
        k_EP2PSendUnreliable = 0,
        k_EP2PSendUnreliableNoDelay = 1,
        k_EP2PSendReliable = 2,
        k_EP2PSendReliableWithBuffering = 3,
    }

    public enum EP2PSessionError
    {
        k_EP2PSessionErrorNone = 0,
        k_EP2PSessionErrorNotRunningApp = 1,
        k_EP2PSessionErrorNoRightsToApp = 2,
        k_EP2PSessionErrorDestinationNotLoggedIn = 3,
        k_EP2PSessionErrorTimeout = 4,
    }

    public enum EPersonaState
    {
        k_EPersonaStateOffline = 0,
        k_EPersonaStateOnline = 1,
        k_EPersonaStateBusy = 2,
        k_EPersonaStateAway = 3,
        k_EPersonaStateSnooze = 4,
        k_EPersonaStateLookingToTrade = 5,
        k_EPersonaStateLookingToPlay = 6,
        k_EPersonaStateInvisible = 7,
    }

    [Flags]
    public enum EPersonaChange
    {
        k_EPersonaChangeName = 0x0001,
        k_EPersonaChangeStatus = 0x0002,
        k_EPersonaChangeComeOnline = 0x0004,
        k_EPersonaChangeGoneOffline = 0x0008,
        k_EPersonaChangeGamePlayed = 0x0010,
        k_EPersonaChangeGameServer = 0x0020,
        k_EPersonaChangeAvatar = 0x0040,
    }

    /// <summary>
    /// This holds only some of Steamworks.NET's friend flags; the library also names others, such
    /// as clan membership.
    /// </summary>
    [Flags]
    public enum EFriendFlags
    {
        k_EFriendFlagNone = 0x00,
        k_EFriendFlagBlocked = 0x01,
        k_EFriendFlagFriendshipRequested = 0x02,
        k_EFriendFlagImmediate = 0x04,
        k_EFriendFlagAll = 0xFFFF,
    }
}
