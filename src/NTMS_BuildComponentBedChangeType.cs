using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component bed change type): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentBedChangeType : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentBedChangeType NTS_BuildComponentBedChangeType;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentBedChangeType_None(writer, NTS_BuildComponentBedChangeType);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentBedChangeType = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentBedChangeType_None(reader);
    }
}
