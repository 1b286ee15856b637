using Steamworks;
using UnityEngine.Networking;

/// <summary>
/// A connection to another player carried over Steam P2P instead of the engine's transport: what
/// this side sends goes out as a P2P packet to SteamID, and what arrives from SteamID
/// (STNetworkManager reads the packets) is fed in through TransportReceive.
/// </summary>
public class STNetworkConnection : NetworkConnection
{
    /// <summary>
    /// The Steam user at the other end.
    /// </summary>
    public CSteamID SteamID;

    public STNetworkConnection(CSteamID steamID)
    {
        SteamID = steamID;
    }

    /// <summary>
    /// Sends the framed messages as one reliable P2P packet; channel 1 and up go out unreliable.
    /// False (error 2, WrongConnection) when Steam cannot send to SteamID.
    /// </summary>
    public override bool TransportSend(byte[] bytes, int numBytes, int channelId, out byte error)
    {
        EP2PSend sendType = channelId == NetworkMsgManager.CHANNEL_DEFAULT ? EP2PSend.k_EP2PSendReliable : EP2PSend.k_EP2PSendUnreliable;
        if (!SteamNetworking.SendP2PPacket(SteamID, bytes, (uint)numBytes, sendType))
        {
            error = 2;
            Log.Writeln(Log.STEAM, "P2P packet to " + SteamID.m_SteamID + " not sent");
            return false;
        }
        error = 0;
        return true;
    }
}
