using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event colonist request): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventColonistRequest : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventColonistRequest NTS_AIEventColonistRequest;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventColonistRequest_None(writer, NTS_AIEventColonistRequest);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventColonistRequest = Unity.GeneratedNetworkCode._ReadNTS_AIEventColonistRequest_None(reader);
    }
}
