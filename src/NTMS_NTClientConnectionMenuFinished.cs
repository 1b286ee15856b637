/*
 * Tells the client that the connection menu is finished. The frame is a packed SequenzID followed
 * by an empty payload, and Deserialize reads them in the order Serialize writes them.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client signal that the connection menu is finished. Its payload carries no data.
/// </summary>
public class NTMS_NTClientConnectionMenuFinished : NTMessageBase
{
    public Int32 SequenzID;

    public NTS_NTClientConnectionMenuFinished NTS_NTClientConnectionMenuFinished;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_NTClientConnectionMenuFinished_None(writer, NTS_NTClientConnectionMenuFinished);
    }

    public override void Deserialize(NetworkReader reader)
    {
        // The packed uint is cast back to Int32, which mirrors the cast in Serialize.
        SequenzID = (Int32)reader.ReadPackedUInt32();
        NTS_NTClientConnectionMenuFinished = Unity.GeneratedNetworkCode._ReadNTS_NTClientConnectionMenuFinished_None(reader);
    }
}
