using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (animal herd spawn): the server has spawned the herd and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIAnimalHerdSpawn : NTMessageBase
{
    public int SequenzID;
    public NTS_AIAnimalHerdSpawn NTS_AIAnimalHerdSpawn;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIAnimalHerdSpawn_None(writer, NTS_AIAnimalHerdSpawn);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIAnimalHerdSpawn = Unity.GeneratedNetworkCode._ReadNTS_AIAnimalHerdSpawn_None(reader);
    }
}
