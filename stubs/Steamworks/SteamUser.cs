// Stand-in for the Steamworks.NET library (Steamworks): SteamUser, the signed-in user.
namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            return SteamStandIn.CurrentUser;
        }
    }
}
