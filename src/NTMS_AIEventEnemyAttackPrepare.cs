using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai event enemy attack prepare): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIEventEnemyAttackPrepare : NTMessageBase
{
    public int SequenzID;
    public NTS_AIEventEnemyAttackPrepare NTS_AIEventEnemyAttackPrepare;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIEventEnemyAttackPrepare_None(writer, NTS_AIEventEnemyAttackPrepare);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIEventEnemyAttackPrepare = Unity.GeneratedNetworkCode._ReadNTS_AIEventEnemyAttackPrepare_None(reader);
    }
}
