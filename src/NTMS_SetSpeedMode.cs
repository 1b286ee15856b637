using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (set speed mode): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_SetSpeedMode : NTMessageBase
{
    public int SequenzID;
    public NTS_SetSpeedMode NTS_SetSpeedMode;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_SetSpeedMode_None(writer, NTS_SetSpeedMode);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_SetSpeedMode = Unity.GeneratedNetworkCode._ReadNTS_SetSpeedMode_None(reader);
    }
}
