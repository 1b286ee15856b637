using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a i event owner type action): the owner AIPlayerID gave an AI event a
/// command, which the server has applied; the clients replay it, in the order of SequenzID.
/// </summary>
public class NTMS_AIEventOwnerTypeAction : NTMessageBase
{
    public int SequenzID;
    public int AIPlayerID;
    public NTS_AIEventOwnerTypeAction NTS_AIEventOwnerTypeAction;

    /// <summary>
    /// The wire order is SequenzID, AIPlayerID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        writer.WritePackedUInt32((uint)AIPlayerID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventOwnerTypeAction_None(writer, NTS_AIEventOwnerTypeAction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        AIPlayerID = (int)reader.ReadPackedUInt32();
        NTS_AIEventOwnerTypeAction = Unity.GeneratedNetworkCode._ReadNTS_AIEventOwnerTypeAction_None(reader);
    }
}
