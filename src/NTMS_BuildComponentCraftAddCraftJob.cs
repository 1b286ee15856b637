using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft add craft job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftAddCraftJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftAddCraftJob NTS_BuildComponentCraftAddCraftJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftAddCraftJob_None(writer, NTS_BuildComponentCraftAddCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftAddCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftAddCraftJob_None(reader);
    }
}
