// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): NetworkClient, the client
// side of one connection to a server. Connect links it through the in-process NetworkTransport to the
// NetworkServer of this process; a client built around an existing connection (such as a Steam P2P one)
// counts as connected at once and sends through that connection's own TransportSend.
// The Connect handler runs when the connection is made, the Disconnect handler when the server closes
// it or the connect fails (then connection.lastError is Timeout).
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        private enum ConnectState
        {
            None,
            Connecting,
            Connected,
            Disconnected
        }

        private static readonly List<NetworkClient> clients = new List<NetworkClient>();

        private readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
        private NetworkConnection clientConnection;
        private ConnectState state = ConnectState.None;

        public NetworkClient()
        {
            clients.Add(this);
        }

        /// <summary>
        /// A client around a connection carried by other means (such as Steam P2P): it counts as
        /// connected at once and sends through that connection's own TransportSend.
        /// </summary>
        public NetworkClient(NetworkConnection conn) : this()
        {
            clientConnection = conn;
            state = conn == null ? ConnectState.None : ConnectState.Connected;
            if (conn != null)
                conn.SetHandlers(handlers);
        }

        /// <summary>
        /// The handler for msgType on this client's connection (Connect and Disconnect included); a
        /// second registration replaces the first.
        /// </summary>
        public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            handlers[msgType] = handler;
        }

        /// <summary>
        /// Connects this client in-process to the server of this process as its local client: the
        /// connection is made on the next transport update (Connect handlers on both ends), or fails
        /// then (Disconnect handler) when the server does not listen.
        /// </summary>
        internal void ConnectLocal()
        {
            NetworkConnection conn = new NetworkConnection
            {
                hostId = 0,
                connectionId = NetworkServer.LocalConnectionId,
                address = "localClient",
            };
            conn.SetHandlers(handlers);
            conn.onTransportConnect = c =>
            {
                state = ConnectState.Connected;
                c.isReady = true;
                c.InvokeHandlerNoData(MsgType.Connect);
            };
            conn.onTransportDisconnect = c =>
            {
                state = ConnectState.Disconnected;
                c.isReady = false;
                c.InvokeHandlerNoData(MsgType.Disconnect);
            };
            clientConnection = conn;
            state = ConnectState.Connecting;
            NetworkConnection serverConnection = NetworkServer.AcceptLocalClient();
            if (serverConnection == null)
            {
                NetworkTransport.FailConnect(conn);
                return;
            }
            NetworkTransport.Link(conn, serverConnection);
        }

        /// <summary>The client's end of the connection (kept after Disconnect, then no longer connected).</summary>
        public NetworkConnection connection
        {
            get { return clientConnection; }
        }

        /// <summary>Closes the connection to the server; this client's Disconnect handler is not called.</summary>
        public virtual void Disconnect()
        {
            state = ConnectState.Disconnected;
            if (clientConnection == null)
                return;
            clientConnection.Disconnect();
            clientConnection.Dispose();
        }
    }
}
