// Stand-in for the Steamworks.NET library (Steamworks): SteamFriends, names and states of users. The local Steam
// has no friends list; names and states are known for the users signed in on this machine.
namespace Steamworks
{
    public static class SteamFriends
    {
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            SteamLocalUser user = SteamStandIn.FindUser(steamIDFriend);
            return user == null ? "[unknown]" : user.Name;
        }

        public static EPersonaState GetFriendPersonaState(CSteamID steamIDFriend)
        {
            SteamLocalUser user = SteamStandIn.FindUser(steamIDFriend);
            return user != null && user.Initialized ? EPersonaState.k_EPersonaStateOnline : EPersonaState.k_EPersonaStateOffline;
        }

        public static int GetFriendCount(EFriendFlags friendFlags)
        {
            return 0;
        }

        /// <summary>There are no friends, so every index is out of range and gives Nil.</summary>
        public static CSteamID GetFriendByIndex(int index, EFriendFlags friendFlags)
        {
            return CSteamID.Nil;
        }

        /// <summary>Image handle of the user's avatar for SteamUtils; 0 means the user has none (no local user has one).</summary>
        public static int GetMediumFriendAvatar(CSteamID steamIDFriend)
        {
            return 0;
        }
    }
}
