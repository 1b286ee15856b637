using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai spawn npc attack): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AISpawnNpcAttack : NTMessageBase
{
    public int SequenzID;
    public NTS_AISpawnNpcAttack NTS_AISpawnNpcAttack;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AISpawnNpcAttack_None(writer, NTS_AISpawnNpcAttack);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AISpawnNpcAttack = Unity.GeneratedNetworkCode._ReadNTS_AISpawnNpcAttack_None(reader);
    }
}
