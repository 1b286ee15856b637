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

        /// <summary>The local host client's connection id.</summary>
        internal const int LocalConnectionId = 0;

        private static bool active;
        private static int listenPort = -1;

        /// <summary>
        /// Starts listening on port of the in-process transport. True if it listens (also when it
        /// already listened on that port); false when it listens on another port.
        /// </summary>
        public static bool Listen(int serverPort)
        {
            if (active)
                return listenPort == serverPort;
            active = true;
            listenPort = serverPort;
            return true;
        }

        /// <summary>
        /// The handler for msgType on every connection of the server (Connect and Disconnect
        /// included); a second registration replaces the first.
        /// </summary>
        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            handlers[msgType] = handler;
        }

        /// <summary>
        /// Stops the server: every connection is closed (the other ends get a disconnect) and the
        /// handlers are dropped.
        /// </summary>
        public static void Shutdown()
        {
            foreach (NetworkConnection connection in slots.ToArray())
            {
                if (connection == null)
                    continue;
                connection.reportOwnDisconnect = false;
                connection.Disconnect();
                connection.Dispose();
            }
            slots.Clear();
            accepting.Clear();
            handlers.Clear();
            active = false;
            listenPort = -1;
        }

        /// <summary>
        /// Accepts the in-process local client: its server-side end gets connection id 0 and the
        /// server's handlers. Null when the server does not listen or id 0 is taken.
        /// </summary>
        internal static NetworkConnection AcceptLocalClient()
        {
            if (!active || !IsFree(LocalConnectionId))
                return null;
            NetworkConnection connection = new NetworkConnection
            {
                hostId = 0,
                connectionId = LocalConnectionId,
                address = "localServer",
                isReady = true,
                reportOwnDisconnect = true,
            };
            connection.SetHandlers(handlers);
            connection.onTransportConnect = c => c.InvokeHandlerNoData(MsgType.Connect);
            connection.onTransportDisconnect = c =>
            {
                c.InvokeHandlerNoData(MsgType.Disconnect);
                if (Find(c.connectionId) == c)
                    slots[c.connectionId] = null;
            };
            SetSlot(LocalConnectionId, connection);
            return connection;
        }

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
