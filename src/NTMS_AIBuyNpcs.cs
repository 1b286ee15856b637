using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai buy npcs): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIBuyNpcs : NTMessageBase
{
    public int SequenzID;
    public NTS_AIBuyNpcs NTS_AIBuyNpcs;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIBuyNpcs_None(writer, NTS_AIBuyNpcs);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIBuyNpcs = Unity.GeneratedNetworkCode._ReadNTS_AIBuyNpcs_None(reader);
    }
}
