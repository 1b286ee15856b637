using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component resource burn finish burn job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentRecouceBurnFinishRBJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentRecouceBurnFinishRBJob NTS_BuildComponentRecouceBurnFinishRBJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentRecouceBurnFinishRBJob_None(writer, NTS_BuildComponentRecouceBurnFinishRBJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentRecouceBurnFinishRBJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentRecouceBurnFinishRBJob_None(reader);
    }
}
