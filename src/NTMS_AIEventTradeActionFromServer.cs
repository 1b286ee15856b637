using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event trade action from server): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventTradeActionFromServer : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventTradeActionFromServer NTS_AIEventTradeActionFromServer;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventTradeActionFromServer_None(writer, NTS_AIEventTradeActionFromServer);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventTradeActionFromServer = Unity.GeneratedNetworkCode._ReadNTS_AIEventTradeActionFromServer_None(reader);
    }
}
