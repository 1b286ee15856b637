using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobHuntAnimalCreate : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobHuntAnimalCreate NTS_TerrainJobHuntAnimalCreate;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobHuntAnimalCreate_None(writer, NTS_TerrainJobHuntAnimalCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobHuntAnimalCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobHuntAnimalCreate_None(reader);
    }
}
