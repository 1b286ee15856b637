using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (combat spawn explosion): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CombatSpawnExplosion : NTMessageBase
{
    public int SequenzID;
    public NTS_CombatSpawnExplosion NTS_CombatSpawnExplosion;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CombatSpawnExplosion_None(writer, NTS_CombatSpawnExplosion);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CombatSpawnExplosion = Unity.GeneratedNetworkCode._ReadNTS_CombatSpawnExplosion_None(reader);
    }
}
