using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a disposal destroys the item in a slot): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentDisposalDestroyItem : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentDisposalDestroyItem NTS_BuildComponentDisposalDestroyItem;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentDisposalDestroyItem_None(writer, NTS_BuildComponentDisposalDestroyItem);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentDisposalDestroyItem = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentDisposalDestroyItem_None(reader);
    }
}
