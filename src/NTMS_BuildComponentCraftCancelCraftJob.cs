using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft cancel craft job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftCancelCraftJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftCancelCraftJob NTS_BuildComponentCraftCancelCraftJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftCancelCraftJob_None(writer, NTS_BuildComponentCraftCancelCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftCancelCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftCancelCraftJob_None(reader);
    }
}
