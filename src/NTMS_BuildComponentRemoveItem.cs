using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component remove item): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentRemoveItem : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentRemoveItem NTS_BuildComponentRemoveItem;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentRemoveItem_None(writer, NTS_BuildComponentRemoveItem);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentRemoveItem = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentRemoveItem_None(reader);
    }
}
