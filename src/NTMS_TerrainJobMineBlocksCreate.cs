using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobMineBlocksCreate : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobMineBlocksCreate NTS_TerrainJobMineBlocksCreate;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobMineBlocksCreate_None(writer, NTS_TerrainJobMineBlocksCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobMineBlocksCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobMineBlocksCreate_None(reader);
    }
}
