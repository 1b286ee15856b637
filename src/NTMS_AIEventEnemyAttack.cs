using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event enemy attack): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventEnemyAttack : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventEnemyAttack NTS_AIEventEnemyAttack;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventEnemyAttack_None(writer, NTS_AIEventEnemyAttack);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventEnemyAttack = Unity.GeneratedNetworkCode._ReadNTS_AIEventEnemyAttack_None(reader);
    }
}
