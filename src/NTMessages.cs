/*
 * Defines the wire format of the lobby client messages. Each class holds one message's fields, and
 * its Serialize and Deserialize methods write and read them in the same order through the Unity
 * NetworkWriter and NetworkReader. NTMC types are sent from a client to the host and carry no
 * sequence number. NTMS types are sent from the server to one client and start with SequenzID,
 * which the receiving client passes to its sequencing controller before the message is applied.
 * Nested NTS_ structures are written and read through GeneratedNetworkCode helpers.
 */
using System;
using Unity;
using UnityEngine;
using UnityEngine.Networking;

using NetworkReader = UnityEngine.Networking.NetworkReader;
using NetworkWriter = UnityEngine.Networking.NetworkWriter;




#region NTClient


/// <summary>
/// Client's answer to NTMS_NTClientRegisterMain. On receipt the server overwrites ClientID, SteamID
/// and IsHost with its own record, so only the remaining fields come from the client.
/// </summary>
public class NTMC_NTClientRegisterMain : NTMessageBase
{
    public NTS_NTClientInfo NTS_NTClientInfo;

    public override void Serialize(NetworkWriter writer)
    {
        GeneratedNetworkCode._WriteNTS_NTClientInfo_None(writer, NTS_NTClientInfo);
    }
    public override void Deserialize(NetworkReader reader)
    {
        NTS_NTClientInfo = GeneratedNetworkCode._ReadNTS_NTClientInfo_None(reader);
    }
}

public class NTMC_NTClientStatusReadyChange : NTMessageBase
{
    public NTClient.STATUS_READY StatusReady;

    public override void Serialize(NetworkWriter writer)
    {
        // Enums go over the wire as a fixed four-byte Int32, and Deserialize casts the number
        // straight back to the enum.
        writer.Write((Int32)StatusReady);
    }
    public override void Deserialize(NetworkReader reader)
    {
        StatusReady = (NTClient.STATUS_READY)reader.ReadInt32();
    }
}

/// <summary>
/// First message the server sends to a newly accepted connection. It carries the server-assigned
/// client info plus the lobby and menu settings the client must adopt.
/// </summary>
public class NTMS_NTClientRegisterMain : NTMessageBase
{
    public Int32 SequenzID;

    public Boolean ConnectingValid;
    public NTSettings.MENU_MODE MenuMode;

    public NTS_NTClientInfo NTS_NTClientInfo;
    public NTS_LobbyInfo NTS_LobbyInfo;

    public override void Serialize(NetworkWriter writer)
    {
        // The Int32 is written as a packed UInt32, so small non-negative IDs take fewer than four
        // bytes. Deserialize casts back to Int32, which restores the same value.
        writer.WritePackedUInt32((UInt32)SequenzID);

        writer.Write(ConnectingValid);
        writer.Write((Int32)MenuMode);

        // The two structures must be read in this same order, client info first and lobby info
        // second.
        GeneratedNetworkCode._WriteNTS_NTClientInfo_None(writer, NTS_NTClientInfo);
        GeneratedNetworkCode._WriteNTS_LobbyInfo_None(writer, NTS_LobbyInfo);
    }
    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();

        ConnectingValid = reader.ReadBoolean();
        MenuMode = (NTSettings.MENU_MODE)reader.ReadInt32();

        NTS_NTClientInfo = GeneratedNetworkCode._ReadNTS_NTClientInfo_None(reader);
        NTS_LobbyInfo = GeneratedNetworkCode._ReadNTS_LobbyInfo_None(reader);
    }
}

public class NTMS_NTClientRegisterFinished : NTMessageBase
{
    public Int32 SequenzID;

    public NTS_NTClientInfo NTS_NTClientInfo;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);
        GeneratedNetworkCode._WriteNTS_NTClientInfo_None(writer, NTS_NTClientInfo);
    }
    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();
        NTS_NTClientInfo = GeneratedNetworkCode._ReadNTS_NTClientInfo_None(reader);
    }
}

/// <summary>
/// Has no SequenzID, so the client handles it at once instead of queuing it behind sequenced
/// messages.
/// </summary>
public class NTMS_NTClientRegisterInvalid : NTMessageBase
{
    public NetworkClientManager.REGISTER_INVALID_REASON Reason;

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write((Int32)Reason);
    }
    public override void Deserialize(NetworkReader reader)
    {
        Reason = (NetworkClientManager.REGISTER_INVALID_REASON)reader.ReadInt32();
    }
}

public class NTMS_NTClientAdd : NTMessageBase
{
    public Int32 SequenzID;

    public NTS_NTClientInfo NTS_NTClientInfo;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);
        GeneratedNetworkCode._WriteNTS_NTClientInfo_None(writer, NTS_NTClientInfo);
    }
    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();
        NTS_NTClientInfo = GeneratedNetworkCode._ReadNTS_NTClientInfo_None(reader);
    }
}

/// <summary>
/// ClientID names the player that left, which is not the player receiving the message.
/// </summary>
public class NTMS_NTClientRemove : NTMessageBase
{
    public Int32 SequenzID;

    public Int32 ClientID;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);
        writer.WritePackedUInt32((UInt32)ClientID);
    }
    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();
        ClientID = (Int32)reader.ReadPackedUInt32();
    }
}

public class NTMS_NTClientUpdate : NTMessageBase
{
    public Int32 SequenzID;

    public NTS_NTClientInfo NTS_NTClientInfo;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);

        GeneratedNetworkCode._WriteNTS_NTClientInfo_None(writer, NTS_NTClientInfo);
    }
    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();

        NTS_NTClientInfo = GeneratedNetworkCode._ReadNTS_NTClientInfo_None(reader);
    }
}

public partial class NTMS_NTClientUpdateAvatar : NTMessageBase
{
    public Int32 SequenzID;

    public Int32 ClientID;


    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);

        // The avatar belongs to the player with this ClientID, who may be the recipient or another
        // player.
        writer.WritePackedUInt32((UInt32)ClientID); //NTS_NTClientInfo.ClientID
        GeneratedNetworkCode._WriteNTS_Image_None(writer, NTS_Image);
    }
    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();

        ClientID = (Int32)reader.ReadPackedUInt32();
        NTS_Image = GeneratedNetworkCode._ReadNTS_Image_None(reader);
    }
}

public class NTMS_NTClientStatusReadyChange : NTMessageBase
{
    public Int32 SequenzID;

    public Int32 ClientID;

    public NTClient.STATUS_READY StatusReady;

    /// <summary>
    /// Field order is sequence, then client, then ready state, and Deserialize must match it.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);

        writer.WritePackedUInt32((UInt32)ClientID);

        writer.Write((Int32)StatusReady);
    }
    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();

        ClientID = (Int32)reader.ReadPackedUInt32();
        StatusReady = (NTClient.STATUS_READY)reader.ReadInt32();
    }
}
#endregion
