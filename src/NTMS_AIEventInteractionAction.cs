using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event interaction action): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventInteractionAction : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventInteractionAction NTS_AIEventInteractionAction;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventInteractionAction_None(writer, NTS_AIEventInteractionAction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventInteractionAction = Unity.GeneratedNetworkCode._ReadNTS_AIEventInteractionAction_None(reader);
    }
}
