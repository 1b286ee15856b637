using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message of the time sync step of creating or loading a world: the session's
/// play time (NTTimeManager.NTTimeAlways) the server starts from, which every player takes.
/// </summary>
public class NTMS_SyncAlwaysTimes : NTMessageBase
{
    public Int64 NTTimeAlways;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt64((UInt64)NTTimeAlways);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTTimeAlways = (Int64)reader.ReadPackedUInt64();
    }
}
