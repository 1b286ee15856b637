using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai trade influence): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AITradeInfluence : NTMessageBase
{
    public int SequenzID;
    public NTS_AITradeInfluence NTS_AITradeInfluence;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AITradeInfluence_None(writer, NTS_AITradeInfluence);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AITradeInfluence = Unity.GeneratedNetworkCode._ReadNTS_AITradeInfluence_None(reader);
    }
}
