using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event player trade): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventPlayerTrade : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventPlayerTrade NTS_AIEventPlayerTrade;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventPlayerTrade_None(writer, NTS_AIEventPlayerTrade);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventPlayerTrade = Unity.GeneratedNetworkCode._ReadNTS_AIEventPlayerTrade_None(reader);
    }
}
