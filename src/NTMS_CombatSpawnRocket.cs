using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (combat spawn rocket): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CombatSpawnRocket : NTMessageBase
{
    public int SequenzID;
    public NTS_CombatSpawnRocket NTS_CombatSpawnRocket;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CombatSpawnRocket_None(writer, NTS_CombatSpawnRocket);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CombatSpawnRocket = Unity.GeneratedNetworkCode._ReadNTS_CombatSpawnRocket_None(reader);
    }
}
