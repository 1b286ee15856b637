using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (blueprints built): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildBuildComponent : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildBuildComponent NTS_BuildBuildComponent;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildBuildComponent_None(writer, NTS_BuildBuildComponent);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildBuildComponent = Unity.GeneratedNetworkCode._ReadNTS_BuildBuildComponent_None(reader);
    }
}
