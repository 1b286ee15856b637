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

        /// <summary>
        /// Hands the callbacks waiting for the current user to their Callback&lt;T&gt; handlers, in the order
        /// they were posted. Callbacks posted while this runs (by a handler) wait for the next call.
        /// </summary>
        public static void RunCallbacks()
        {
            SteamLocalUser user = SteamStandIn.Me;
            if (user.Callbacks.Count == 0) return;
            System.Action[] pending = user.Callbacks.ToArray();
            user.Callbacks.Clear();
            foreach (System.Action callback in pending)
            {
                callback();
            }
        }
    }
}
