using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (relationship of two colonists): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIRSManagerNpcRelationShipPartner : NTMessageBase
{
    public int SequenzID;
    public NTS_AIRSManagerNpcRelationShipPartner NTS_AIRSManagerNpcRelationShipPartner;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIRSManagerNpcRelationShipPartner_None(writer, NTS_AIRSManagerNpcRelationShipPartner);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIRSManagerNpcRelationShipPartner = Unity.GeneratedNetworkCode._ReadNTS_AIRSManagerNpcRelationShipPartner_None(reader);
    }
}
