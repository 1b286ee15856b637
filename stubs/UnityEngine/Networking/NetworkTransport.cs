// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): NetworkTransport, here a
// simple in-process transport instead of sockets. A NetworkClient that connects to an address of this
// machine ("localhost", 127.0.0.1, the host name or a local IP) on the port NetworkServer listens on
// is linked to a new server-side NetworkConnection; bytes sent on one end are queued for the other.
//
// Like a real network, nothing arrives during the send: connects, messages and disconnects wait in one
// queue, in send order, until Update() delivers them. Update() must run once per frame (the frame loop
// calls it); it delivers what was queued before the call, so replies sent by handlers go out next frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace UnityEngine.Networking
{
    public static class NetworkTransport
    {
        private enum EventKind
        {
            Connect,
            Data,
            Disconnect
        }

        private struct PendingEvent
        {
            public NetworkConnection Target;
            public EventKind Kind;
            public byte[] Data;
            public int ChannelId;
            public bool IsOwnDisconnect;
        }

        private static readonly Queue<PendingEvent> pending = new Queue<PendingEvent>();

        /// <summary>
        /// Delivers, in order, every connect, message and disconnect queued before this call. Run once
        /// per frame by the frame loop.
        /// </summary>
        public static void Update()
        {
            int count = pending.Count;
            for (int i = 0; i < count && pending.Count > 0; i++)
            {
                // A script exception in a message handler is logged, as the engine does, and the
                // next message is delivered.
                try
                {
                    Deliver(pending.Dequeue());
                }
                catch (Exception e)
                {
                    PlayerLoopStandIn.ReportException(e, null);
                }
            }
        }

        /// <summary>
        /// Links client and server as the two ends of one in-process connection; both get a connect
        /// on the next Update.
        /// </summary>
        internal static void Link(NetworkConnection client, NetworkConnection server)
        {
            client.peer = server;
            server.peer = client;
            client.closed = false;
            server.closed = false;
            Post(server, EventKind.Connect, null, 0, false);
            Post(client, EventKind.Connect, null, 0, false);
        }

        /// <summary>
        /// Tells connection's owner, on the next Update, that its connect failed.
        /// </summary>
        internal static void FailConnect(NetworkConnection connection)
        {
            Post(connection, EventKind.Disconnect, null, 0, true);
        }

        /// <summary>
        /// Queues a copy of numBytes of bytes for the other end of connection. False without a link.
        /// </summary>
        internal static bool Send(NetworkConnection connection, byte[] bytes, int numBytes, int channelId)
        {
            NetworkConnection peer = connection.peer;
            if (peer == null || connection.closed || bytes == null)
                return false;
            int count = Math.Min(numBytes, bytes.Length);
            byte[] data = new byte[count];
            Buffer.BlockCopy(bytes, 0, data, 0, count);
            Post(peer, EventKind.Data, data, channelId, false);
            return true;
        }

        /// <summary>
        /// Cuts the link of connection: the other end gets a disconnect, and so does connection's own
        /// owner when it asked for that (server-side connections do). Nothing happens without a link.
        /// </summary>
        internal static void Disconnect(NetworkConnection connection, bool notifyOwner)
        {
            NetworkConnection peer = connection.peer;
            if (peer == null)
                return;
            connection.peer = null;
            peer.peer = null;
            Post(peer, EventKind.Disconnect, null, 0, false);
            if (notifyOwner)
                Post(connection, EventKind.Disconnect, null, 0, true);
        }

        private static void Post(NetworkConnection target, EventKind kind, byte[] data, int channelId, bool isOwnDisconnect)
        {
            pending.Enqueue(new PendingEvent
            {
                Target = target,
                Kind = kind,
                Data = data,
                ChannelId = channelId,
                IsOwnDisconnect = isOwnDisconnect
            });
        }

        private static void Deliver(PendingEvent e)
        {
            NetworkConnection target = e.Target;
            // A connection that closed itself hears nothing more, except its owner's own disconnect notice.
            if (target.closed && !e.IsOwnDisconnect)
                return;
            switch (e.Kind)
            {
                case EventKind.Connect:
                    if (target.onTransportConnect != null)
                        target.onTransportConnect(target);
                    break;
                case EventKind.Data:
                    target.TransportReceive(e.Data, e.Data.Length, e.ChannelId);
                    break;
                case EventKind.Disconnect:
                    if (target.onTransportDisconnect != null)
                        target.onTransportDisconnect(target);
                    break;
            }
        }
    }
}
