// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): NetworkServer, the one
// server of the process. It listens on a port of the in-process NetworkTransport, keeps its
// connections indexed by connection id (the local host client is id 0, other clients 1 and up, external
// connections such as Steam P2P ones keep the id they were given), and dispatches every received
// message through one handler table shared by all its connections.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        private static readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
        private static readonly List<NetworkConnection> slots = new List<NetworkConnection>();
        // Accepted in-process connections whose Connect event is not delivered yet, by connection id.
        private static readonly Dictionary<int, NetworkConnection> accepting = new Dictionary<int, NetworkConnection>();

        /// <summary>
        /// Adds a connection carried by some other means (it sends through its own TransportSend and is
        /// fed through TransportReceive) under its connectionId, and makes it use the server's handlers.
        /// False if the id is negative or taken. No Connect handler is called.
        /// </summary>
        public static bool AddExternalConnection(NetworkConnection conn)
        {
            if (conn == null || conn.connectionId < 0 || !IsFree(conn.connectionId))
                return false;
            SetSlot(conn.connectionId, conn);
            conn.SetHandlers(handlers);
            return true;
        }

        private static NetworkConnection Find(int connectionId)
        {
            if (connectionId < 0 || connectionId >= slots.Count)
                return null;
            return slots[connectionId];
        }

        private static bool IsFree(int connectionId)
        {
            return Find(connectionId) == null && !accepting.ContainsKey(connectionId);
        }

        private static void SetSlot(int connectionId, NetworkConnection connection)
        {
            while (slots.Count <= connectionId)
                slots.Add(null);
            slots[connectionId] = connection;
        }
    }
}
