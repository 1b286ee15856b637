// Stand-in for the Steamworks.NET library (Steamworks): SteamAPI, start and stop of Steam for the current user and
// the callback pump. Steam here is the local one of SteamStandIn, so Init signs in and succeeds.
namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init()
        {
            SteamStandIn.ReadAppID();
            SteamStandIn.Me.Initialized = true;
            return true;
        }
    }
}
