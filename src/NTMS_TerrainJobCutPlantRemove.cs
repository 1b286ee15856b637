using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobCutPlantRemove : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobCutPlantRemove NTS_TerrainJobCutPlantRemove;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutPlantRemove_None(writer, NTS_TerrainJobCutPlantRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobCutPlantRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutPlantRemove_None(reader);
    }
}
