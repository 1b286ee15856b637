using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event player trade action from server): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventPlayerTradeActionFromServer : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventPlayerTradeActionFromServer NTS_AIEventPlayerTradeActionFromServer;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventPlayerTradeActionFromServer_None(writer, NTS_AIEventPlayerTradeActionFromServer);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventPlayerTradeActionFromServer = Unity.GeneratedNetworkCode._ReadNTS_AIEventPlayerTradeActionFromServer_None(reader);
    }
}
