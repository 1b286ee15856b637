using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client test message: the game time it was sent at and a flag (add or remove the test
/// attribute).
/// </summary>
public class NTMS_Test : NTMessageBase
{
    public Int64 NTTime;
    public Boolean Value;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt64((UInt64)NTTime);
        writer.Write(Value);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTTime = (Int64)reader.ReadPackedUInt64();
        Value = reader.ReadBoolean();
    }
}
