using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft finish craft job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftFinishCraftJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftFinishCraftJob NTS_BuildComponentCraftFinishCraftJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftFinishCraftJob_None(writer, NTS_BuildComponentCraftFinishCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftFinishCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftFinishCraftJob_None(reader);
    }
}
