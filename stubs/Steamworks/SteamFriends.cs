// Stand-in for the Steamworks.NET library (Steamworks): SteamFriends, names and states of users. The local Steam's
// friends of a user are the other users signed in on this machine; names and states are known for them.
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
            return SteamStandIn.OtherUsers().Count;
        }

        /// <summary>An index out of range gives Nil.</summary>
        public static CSteamID GetFriendByIndex(int index, EFriendFlags friendFlags)
        {
            var others = SteamStandIn.OtherUsers();
            return index < 0 || index >= others.Count ? CSteamID.Nil : new CSteamID(others[index].ID);
        }

        /// <summary>Image handle of the user's avatar for SteamUtils; 0 means the user has none (no local user has one).</summary>
        public static int GetMediumFriendAvatar(CSteamID steamIDFriend)
        {
            return 0;
        }
    }
}
