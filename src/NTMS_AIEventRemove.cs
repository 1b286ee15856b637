using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event remove): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventRemove : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventRemove NTS_AIEventRemove;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventRemove_None(writer, NTS_AIEventRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventRemove = Unity.GeneratedNetworkCode._ReadNTS_AIEventRemove_None(reader);
    }
}
