using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event relation ship): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventRelationShip : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventRelationShip NTS_AIEventRelationShip;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventRelationShip_None(writer, NTS_AIEventRelationShip);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventRelationShip = Unity.GeneratedNetworkCode._ReadNTS_AIEventRelationShip_None(reader);
    }
}
