using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component bcib add item): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentBCIBAddItem : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentBCIBAddItem NTS_BuildComponentBCIBAddItem;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentBCIBAddItem_None(writer, NTS_BuildComponentBCIBAddItem);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentBCIBAddItem = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentBCIBAddItem_None(reader);
    }
}
