using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event quest): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventQuest : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventQuest NTS_AIEventQuest;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventQuest_None(writer, NTS_AIEventQuest);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventQuest = Unity.GeneratedNetworkCode._ReadNTS_AIEventQuest_None(reader);
    }
}
