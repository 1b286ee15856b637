using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event colonist break down): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventColonistBreakDown : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventColonistBreakDown NTS_AIEventColonistBreakDown;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventColonistBreakDown_None(writer, NTS_AIEventColonistBreakDown);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventColonistBreakDown = Unity.GeneratedNetworkCode._ReadNTS_AIEventColonistBreakDown_None(reader);
    }
}
