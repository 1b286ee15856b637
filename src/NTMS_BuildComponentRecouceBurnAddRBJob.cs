using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component resource burn add burn job): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentRecouceBurnAddRBJob : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentRecouceBurnAddRBJob NTS_BuildComponentRecouceBurnAddRBJob;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentRecouceBurnAddRBJob_None(writer, NTS_BuildComponentRecouceBurnAddRBJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentRecouceBurnAddRBJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentRecouceBurnAddRBJob_None(reader);
    }
}
