using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft delete craft job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftDeleteCraftJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftDeleteCraftJob NTS_BuildComponentCraftDeleteCraftJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftDeleteCraftJob_None(writer, NTS_BuildComponentCraftDeleteCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftDeleteCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftDeleteCraftJob_None(reader);
    }
}
