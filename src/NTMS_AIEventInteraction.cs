using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event interaction): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventInteraction : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventInteraction NTS_AIEventInteraction;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventInteraction_None(writer, NTS_AIEventInteraction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventInteraction = Unity.GeneratedNetworkCode._ReadNTS_AIEventInteraction_None(reader);
    }
}
