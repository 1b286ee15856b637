// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): ClientScene, here only the
// connect of the local client: a NetworkClient linked in-process to the NetworkServer of this process
// (the host's own player), connection id 0 on both ends.
namespace UnityEngine.Networking
{
    public static class ClientScene
    {
        /// <summary>
        /// A new client connected to the local server; the Connect handlers run on the next
        /// transport update (or its Disconnect handler, when the server does not listen).
        /// </summary>
        public static NetworkClient ConnectLocalServer()
        {
            NetworkClient client = new NetworkClient();
            client.ConnectLocal();
            return client;
        }
    }
}
