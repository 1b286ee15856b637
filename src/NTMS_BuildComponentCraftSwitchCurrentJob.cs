using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component craft switch current job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentCraftSwitchCurrentJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentCraftSwitchCurrentJob NTS_BuildComponentCraftSwitchCurrentJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftSwitchCurrentJob_None(writer, NTS_BuildComponentCraftSwitchCurrentJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentCraftSwitchCurrentJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftSwitchCurrentJob_None(reader);
    }
}
