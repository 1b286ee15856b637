// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): NetworkMessage, one
// received message as handed to a handler (type, sender connection, reader over the payload), and
// NetworkMessageDelegate, the handler signature.
namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        /// <summary>Reader over this message's payload only (no header); null for Connect/Disconnect.</summary>
        public NetworkReader reader;
        public int channelId;
    }
}
