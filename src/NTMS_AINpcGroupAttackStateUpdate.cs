using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai npc group attack state update): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AINpcGroupAttackStateUpdate : NTMessageBase
{
    public int SequenzID;
    public NTS_AINpcGroupAttackStateUpdate NTS_AINpcGroupAttackStateUpdate;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AINpcGroupAttackStateUpdate_None(writer, NTS_AINpcGroupAttackStateUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AINpcGroupAttackStateUpdate = Unity.GeneratedNetworkCode._ReadNTS_AINpcGroupAttackStateUpdate_None(reader);
    }
}
