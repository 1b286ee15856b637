// Stand-in for the Steamworks.NET library (Steamworks): Callback<T>, a handler for one kind of Steam callback.
// Handlers belong to the user that was current when they were created and are called by that user's
// SteamAPI.RunCallbacks.
using System.Collections.Generic;

namespace Steamworks
{
    public sealed class Callback<T> where T : struct
    {
        public delegate void DispatchDelegate(T param);

        private static readonly List<Callback<T>> registered = new List<Callback<T>>();

        private readonly ulong userID;
        private readonly DispatchDelegate func;

        private Callback(ulong userID, DispatchDelegate func)
        {
            this.userID = userID;
            this.func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            SteamLocalUser user = SteamStandIn.Me;
            Callback<T> callback = new Callback<T>(user.ID, func);
            registered.Add(callback);
            user.Unregister += () => registered.Remove(callback);
            return callback;
        }

        internal static void Dispatch(ulong userID, T data)
        {
            foreach (Callback<T> callback in registered.ToArray())
            {
                if (callback.userID == userID) callback.func(data);
            }
        }
    }
}
