using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai convert npc group to npc attack): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIConvertNpcGroupToNpcAttack : NTMessageBase
{
    public int SequenzID;
    public NTS_AIConvertNpcGroupToNpcAttack NTS_AIConvertNpcGroupToNpcAttack;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIConvertNpcGroupToNpcAttack_None(writer, NTS_AIConvertNpcGroupToNpcAttack);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIConvertNpcGroupToNpcAttack = Unity.GeneratedNetworkCode._ReadNTS_AIConvertNpcGroupToNpcAttack_None(reader);
    }
}
