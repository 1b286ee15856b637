using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft edit craft job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftEditCraftJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftEditCraftJob NTS_BuildComponentCraftEditCraftJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftEditCraftJob_None(writer, NTS_BuildComponentCraftEditCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftEditCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftEditCraftJob_None(reader);
    }
}
