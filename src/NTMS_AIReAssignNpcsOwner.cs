using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai re assign npcs owner): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIReAssignNpcsOwner : NTMessageBase
{
    public int SequenzID;
    public NTS_AIReAssignNpcsOwner NTS_AIReAssignNpcsOwner;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIReAssignNpcsOwner_None(writer, NTS_AIReAssignNpcsOwner);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIReAssignNpcsOwner = Unity.GeneratedNetworkCode._ReadNTS_AIReAssignNpcsOwner_None(reader);
    }
}
