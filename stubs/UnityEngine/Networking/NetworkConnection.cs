// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): NetworkConnection, one end
// of a connection. Sending frames a message (NetworkWriter.StartMessage/FinishMessage) and passes the
// bytes down Send -> SendByChannel -> SendBytes -> TransportSend; receiving takes a buffer of framed
// messages in TransportReceive and hands each one to the handler registered for its type.
// By default TransportSend uses the in-process NetworkTransport; a subclass (such as a Steam P2P
// connection) overrides TransportSend to carry the bytes itself and feeds what it receives to
// TransportReceive.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkConnection : IDisposable
    {
        public int hostId = -1;
        public int connectionId = -1;
        public bool isReady;
        public string address;

        private Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();

        // In-process transport state (see NetworkTransport).
        internal NetworkConnection peer;
        internal bool closed;
        internal bool reportOwnDisconnect;
        internal Action<NetworkConnection> onTransportConnect;
        internal Action<NetworkConnection> onTransportDisconnect;

        /// <summary>Makes the connection dispatch through the given table (the owning server's or client's).</summary>
        internal void SetHandlers(Dictionary<short, NetworkMessageDelegate> table)
        {
            handlers = table;
        }

        /// <summary>Calls the handler for msgType with no payload (as for Connect and Disconnect). False if none is registered.</summary>
        public bool InvokeHandlerNoData(short msgType)
        {
            return InvokeHandler(msgType, null, 0);
        }

        public bool InvokeHandler(short msgType, NetworkReader reader, int channelId)
        {
            return InvokeHandler(new NetworkMessage
            {
                msgType = msgType,
                conn = this,
                reader = reader,
                channelId = channelId
            });
        }

        public bool InvokeHandler(NetworkMessage netMsg)
        {
            NetworkMessageDelegate handler;
            if (!handlers.TryGetValue(netMsg.msgType, out handler) || handler == null)
                return false;
            handler(netMsg);
            return true;
        }

        /// <summary>
        /// Takes numBytes of received bytes holding one or more framed messages and invokes, for each,
        /// the handler registered for its type with a reader over its payload.
        /// </summary>
        public virtual void TransportReceive(byte[] bytes, int numBytes, int channelId)
        {
            if (bytes == null)
                return;
            int end = Math.Min(numBytes, bytes.Length);
            int offset = 0;
            while (offset < end)
            {
                if (end - offset < NetworkWriter.MessageHeaderSize)
                {
                    Debug.LogError("NetworkConnection.TransportReceive: " + (end - offset) + " stray bytes at the end of a packet on connection " + connectionId);
                    return;
                }
                NetworkReader header = new NetworkReader(bytes, offset, NetworkWriter.MessageHeaderSize);
                int size = header.ReadUInt16();
                short msgType = (short)header.ReadUInt16();
                int payloadStart = offset + NetworkWriter.MessageHeaderSize;
                if (payloadStart + size > end)
                {
                    Debug.LogError("NetworkConnection.TransportReceive: message " + msgType + " says " + size + " bytes but only " + (end - payloadStart) + " arrived on connection " + connectionId);
                    return;
                }
                if (!InvokeHandler(msgType, new NetworkReader(bytes, payloadStart, size), channelId))
                    Debug.LogWarning("NetworkConnection.TransportReceive: no handler for message " + msgType + " on connection " + connectionId);
                offset = payloadStart + size;
            }
        }

        /// <summary>
        /// Frames msg as message msgType (payload size, type, payload) and sends it on channelId.
        /// False if the payload is too big for a frame or the connection cannot send.
        /// </summary>
        public virtual bool SendByChannel(short msgType, MessageBase msg, int channelId)
        {
            NetworkWriter payload = new NetworkWriter();
            if (msg != null)
                msg.Serialize(payload);
            if (payload.Position > ushort.MaxValue)
            {
                Debug.LogError("NetworkConnection.SendByChannel: message " + msgType + " has " + payload.Position + " bytes, more than a frame holds");
                return false;
            }
            NetworkWriter frame = new NetworkWriter();
            frame.Write((ushort)payload.Position);
            frame.Write((ushort)msgType);
            byte[] payloadBytes = payload.ToArray();
            frame.Write(payloadBytes, 0, payloadBytes.Length);
            byte error;
            return TransportSend(frame.ToArray(), frame.Position, channelId, out error);
        }

        /// <summary>
        /// Carries numBytes of framed messages to the other end: the in-process link queues them for
        /// the peer. A connection carried by other means (such as Steam P2P) overrides this. False, with
        /// error 2 (WrongConnection), when the connection has no other end.
        /// </summary>
        public virtual bool TransportSend(byte[] bytes, int numBytes, int channelId, out byte error)
        {
            if (!NetworkTransport.Send(this, bytes, numBytes, channelId))
            {
                error = 2;
                return false;
            }
            error = 0;
            return true;
        }

        /// <summary>
        /// Closes the connection. With hostId -1 only the ready flag is cleared (nothing is linked);
        /// otherwise the other end gets a disconnect and the connection stops being connected.
        /// </summary>
        public void Disconnect()
        {
            isReady = false;
            if (hostId < 0)
                return;
            closed = true;
            NetworkTransport.Disconnect(this, reportOwnDisconnect);
            hostId = -1;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases the in-process link, telling the other end, if Disconnect did not already.</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (peer != null)
            {
                closed = true;
                NetworkTransport.Disconnect(this, false);
            }
        }

        public override string ToString()
        {
            return "hostId: " + hostId + " connectionId: " + connectionId + " isReady: " + isReady;
        }
    }
}
