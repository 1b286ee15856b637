using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Networking;

/// <summary>
/// Sends the game's messages and hands received ones to their handlers.
/// Every message class (NTMessageBase) gets a fixed message type number, the same on every machine
/// running this build. A handler is a method "On" + message class name taking the message and an
/// NTMsgInfo, on one of the network managers registered with RegisterHandlerOwner: NTMC_ messages
/// (client to server) are handled on the server, NTMS_ messages (server to clients) on the
/// clients. The server's own player is a client too, connected in-process, so the host handles
/// NTMS_ messages the same way a remote player does.
/// </summary>
public class NetworkMsgManager
{
    /// <summary>
    /// Client id of the host's own player (its in-process connection) and the id a client gives
    /// messages from the server.
    /// </summary>
    public const int HOST_ID = 0;

    /// <summary>
    /// Message type of the first game message; the ones below belong to the network layer.
    /// </summary>
    public const short MSG_TYPE_FIRST = 100;

    public const int CHANNEL_DEFAULT = 0;

    /// <summary>
    /// Writes every received message to the log (NTINFO).
    /// </summary>
    public static bool IS_PRINT_MSG_LOG = false;

    private static List<Type> msgTypes;
    private static Dictionary<Type, short> msgTypeIDs;

    private NetworkMainServer networkMainServer;
    private NetworkMainClient networkMainClient;

    private readonly List<object> handlerOwners = new List<object>();
    private readonly Dictionary<short, Action<NTMessageBase, NTMsgInfo>> handlersServer = new Dictionary<short, Action<NTMessageBase, NTMsgInfo>>();
    private readonly Dictionary<short, Action<NTMessageBase, NTMsgInfo>> handlersClient = new Dictionary<short, Action<NTMessageBase, NTMsgInfo>>();

    /// <summary>
    /// Name of the message being handled right now, for the log lines.
    /// </summary>
    private string msgNameCurrent = string.Empty;

    public int MsgsReceivedServer { get; private set; }
    public int MsgsReceivedClient { get; private set; }
    public int MsgsSent { get; private set; }

    public void Init(NetworkMainServer networkMainServer, NetworkMainClient networkMainClient)
    {
        this.networkMainServer = networkMainServer;
        this.networkMainClient = networkMainClient;
        CreateMsgTypes();
    }

    #region Message types

    /// <summary>
    /// Numbers all message classes in name order, so every build numbers them alike.
    /// </summary>
    private static void CreateMsgTypes()
    {
        if (msgTypes != null)
        {
            return;
        }
        msgTypes = new List<Type>();
        foreach (Type type in typeof(NTMessageBase).Assembly.GetTypes())
        {
            if (!type.IsAbstract && typeof(NTMessageBase).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                msgTypes.Add(type);
            }
        }
        msgTypes.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));
        msgTypeIDs = new Dictionary<Type, short>();
        for (int i = 0; i < msgTypes.Count; i++)
        {
            msgTypeIDs.Add(msgTypes[i], (short)(MSG_TYPE_FIRST + i));
        }
    }

    /// <summary>
    /// The message type number of a message class.
    /// </summary>
    public static short GetMsgType(Type type)
    {
        CreateMsgTypes();
        short msgType;
        if (!msgTypeIDs.TryGetValue(type, out msgType))
        {
            throw new ArgumentException("NetworkMsgManager: " + type.Name + " is no network message");
        }
        return msgType;
    }

    private static Type GetMsgClass(short msgType)
    {
        int index = msgType - MSG_TYPE_FIRST;
        if (index < 0 || index >= msgTypes.Count)
        {
            return null;
        }
        return msgTypes[index];
    }

    private static bool IsServerMsg(Type type)
    {
        return !type.Name.StartsWith("NTMS_", StringComparison.Ordinal);
    }

    private static bool IsClientMsg(Type type)
    {
        return !type.Name.StartsWith("NTMC_", StringComparison.Ordinal);
    }

    #endregion Message types

    #region Handlers

    /// <summary>
    /// Takes the handlers ("On" + message class name) of owner.
    /// </summary>
    public void RegisterHandlerOwner(object owner)
    {
        if (owner == null || handlerOwners.Contains(owner))
        {
            return;
        }
        handlerOwners.Add(owner);
        for (int i = 0; i < msgTypes.Count; i++)
        {
            Type type = msgTypes[i];
            MethodInfo method = owner.GetType().GetMethod("On" + type.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { type, typeof(NTMsgInfo) }, null);
            if (method == null || method.ReturnType != typeof(void))
            {
                continue;
            }
            Action<NTMessageBase, NTMsgInfo> handler = CreateHandler(type, owner, method);
            short msgType = msgTypeIDs[type];
            if (IsServerMsg(type))
            {
                handlersServer[msgType] = handler;
            }
            if (IsClientMsg(type))
            {
                handlersClient[msgType] = handler;
            }
        }
    }

    private static Action<NTMessageBase, NTMsgInfo> CreateHandler(Type type, object owner, MethodInfo method)
    {
        MethodInfo wrap = typeof(NetworkMsgManager).GetMethod("WrapHandler", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(type);
        Delegate typed = Delegate.CreateDelegate(typeof(Action<,>).MakeGenericType(type, typeof(NTMsgInfo)), owner, method);
        return (Action<NTMessageBase, NTMsgInfo>)wrap.Invoke(null, new object[] { typed });
    }

    private static Action<NTMessageBase, NTMsgInfo> WrapHandler<T>(Action<T, NTMsgInfo> handler) where T : NTMessageBase
    {
        return (msg, msgInfo) => handler((T)msg, msgInfo);
    }

    /// <summary>
    /// Lets the server receive every message it has a handler for.
    /// </summary>
    public void RegisterHandlersServer()
    {
        foreach (KeyValuePair<short, Action<NTMessageBase, NTMsgInfo>> handler in handlersServer)
        {
            NetworkServer.RegisterHandler(handler.Key, OnServerMessage);
        }
    }

    /// <summary>
    /// Lets the client receive every message it has a handler for.
    /// </summary>
    public void RegisterHandlersClient(NetworkClient networkClient)
    {
        foreach (KeyValuePair<short, Action<NTMessageBase, NTMsgInfo>> handler in handlersClient)
        {
            networkClient.RegisterHandler(handler.Key, OnClientMessage);
        }
    }

    private void OnServerMessage(NetworkMessage netMsg)
    {
        Action<NTMessageBase, NTMsgInfo> handler;
        if (!handlersServer.TryGetValue(netMsg.msgType, out handler))
        {
            return;
        }
        NTMessageBase msg = ReadMsg(netMsg);
        if (msg == null)
        {
            return;
        }
        MsgsReceivedServer++;
        NTClient ntClient = networkMainServer.NTClientPool.GetClientByID(netMsg.conn.connectionId);
        NTMsgInfo msgInfo = new NTMsgInfo
        {
            NetworkConnection = netMsg.conn,
            ID = netMsg.conn.connectionId,
            Name = ntClient == null ? string.Empty : ntClient.Name,
        };
        msgNameCurrent = msg.GetType().Name;
        handler(msg, msgInfo);
    }

    private void OnClientMessage(NetworkMessage netMsg)
    {
        Action<NTMessageBase, NTMsgInfo> handler;
        if (!handlersClient.TryGetValue(netMsg.msgType, out handler))
        {
            return;
        }
        NTMessageBase msg = ReadMsg(netMsg);
        if (msg == null)
        {
            return;
        }
        MsgsReceivedClient++;
        NTMsgInfo msgInfo = new NTMsgInfo
        {
            NetworkConnection = netMsg.conn,
            ID = HOST_ID,
            Name = "host",
        };
        msgNameCurrent = msg.GetType().Name;
        handler(msg, msgInfo);
    }

    private static NTMessageBase ReadMsg(NetworkMessage netMsg)
    {
        Type type = GetMsgClass(netMsg.msgType);
        if (type == null || netMsg.reader == null)
        {
            return null;
        }
        NTMessageBase msg = (NTMessageBase)Activator.CreateInstance(type);
        msg.Deserialize(netMsg.reader);
        return msg;
    }

    #endregion Handlers

    #region Send

    /// <summary>
    /// Server: sends msg to the player at networkConnection (the host's own player too).
    /// </summary>
    public void SendMsgToClient(NetworkConnection networkConnection, NTMessageBase msg, int channelId = CHANNEL_DEFAULT)
    {
        if (networkConnection == null || msg == null)
        {
            return;
        }
        MsgsSent++;
        networkConnection.SendByChannel(GetMsgType(msg.GetType()), msg, channelId);
    }

    /// <summary>
    /// Server: sends msg to every registered player, the host's own included.
    /// </summary>
    public void SendMsgToAllClients(NTMessageBase msg, int channelId = CHANNEL_DEFAULT)
    {
        foreach (KeyValuePair<int, NTClient> ntClient in networkMainServer.NTClientPool.NTClients)
        {
            SendMsgToClient(ntClient.Value.NetworkConnection, msg, channelId);
        }
    }

    /// <summary>
    /// Server: sends msg to every registered player but the host's own.
    /// </summary>
    public void SendMsgToAllClientsExceptMain(NTMessageBase msg, int channelId = CHANNEL_DEFAULT)
    {
        foreach (KeyValuePair<int, NTClient> ntClient in networkMainServer.NTClientPool.NTClients)
        {
            if (ntClient.Value != networkMainServer.NTClientPool.MainNTClient)
            {
                SendMsgToClient(ntClient.Value.NetworkConnection, msg, channelId);
            }
        }
    }

    /// <summary>
    /// Client: sends msg to the server (the host's own player sends in-process).
    /// </summary>
    public void SendMsgToHost(NTMessageBase msg, int channelId = CHANNEL_DEFAULT)
    {
        NetworkConnection networkConnection = networkMainClient.GetConnectionToHost();
        if (networkConnection == null || msg == null)
        {
            Log.Writeln(Log.NTERR, "SendMsgToHost: no connection to the host for " + (msg == null ? "null" : msg.GetType().Name));
            return;
        }
        MsgsSent++;
        networkConnection.SendByChannel(GetMsgType(msg.GetType()), msg, channelId);
    }

    #endregion Send

    #region Log

    /// <summary>
    /// Logs the message being handled on the client side (when IS_PRINT_MSG_LOG is set).
    /// </summary>
    public void PrintMsgLogClient(NTMsgInfo msgInfo)
    {
        if (!IS_PRINT_MSG_LOG)
        {
            return;
        }
        Log.Writeln(Log.NTINFO, "[client] " + msgNameCurrent + " from " + msgInfo.ID + (string.IsNullOrEmpty(msgInfo.Name) ? string.Empty : " (" + msgInfo.Name + ")") + " #" + MsgsReceivedClient);
    }

    /// <summary>
    /// Logs the message being handled on the server side (when IS_PRINT_MSG_LOG is set).
    /// </summary>
    public void PrintMsgLogServer(NTMsgInfo msgInfo)
    {
        if (!IS_PRINT_MSG_LOG)
        {
            return;
        }
        Log.Writeln(Log.NTINFO, "[server] " + msgNameCurrent + " from client " + msgInfo.ID + (string.IsNullOrEmpty(msgInfo.Name) ? string.Empty : " (" + msgInfo.Name + ")") + " #" + MsgsReceivedServer);
    }

    #endregion Log
}
