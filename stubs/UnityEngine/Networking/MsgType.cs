// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): MsgType, the message
// ids the networking layer itself uses. The game's own message ids start above Highest.
namespace UnityEngine.Networking
{
    public static class MsgType
    {
        /// <summary>Sent to a handler when a connection is made.</summary>
        public const short Connect = 32;

        /// <summary>Sent to a handler when a connection is closed.</summary>
        public const short Disconnect = 33;
    }
}
