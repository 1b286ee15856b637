using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobCutPlantCreate : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobCutPlantCreate NTS_TerrainJobCutPlantCreate;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutPlantCreate_None(writer, NTS_TerrainJobCutPlantCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobCutPlantCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutPlantCreate_None(reader);
    }
}
