using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component add item): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentAddItem : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentAddItem NTS_BuildComponentAddItem;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentAddItem_None(writer, NTS_BuildComponentAddItem);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentAddItem = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentAddItem_None(reader);
    }
}
