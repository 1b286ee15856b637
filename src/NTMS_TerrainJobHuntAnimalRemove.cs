using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobHuntAnimalRemove : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobHuntAnimalRemove NTS_TerrainJobHuntAnimalRemove;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobHuntAnimalRemove_None(writer, NTS_TerrainJobHuntAnimalRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobHuntAnimalRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobHuntAnimalRemove_None(reader);
    }
}
