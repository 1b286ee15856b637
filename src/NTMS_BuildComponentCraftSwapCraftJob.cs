using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft swap craft job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftSwapCraftJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftSwapCraftJob NTS_BuildComponentCraftSwapCraftJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftSwapCraftJob_None(writer, NTS_BuildComponentCraftSwapCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftSwapCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftSwapCraftJob_None(reader);
    }
}
