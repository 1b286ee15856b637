using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component bcib add items): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentBCIBAddItems : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentBCIBAddItems NTS_BuildComponentBCIBAddItems;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentBCIBAddItems_None(writer, NTS_BuildComponentBCIBAddItems);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentBCIBAddItems = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentBCIBAddItems_None(reader);
    }
}
