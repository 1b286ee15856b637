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

        private NetworkConnection clientConnection;
        private ConnectState state = ConnectState.None;

        public NetworkClient()
        {
            clients.Add(this);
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
