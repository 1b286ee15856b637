using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobMineBlocksRemove : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobMineBlocksRemove NTS_TerrainJobMineBlocksRemove;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobMineBlocksRemove_None(writer, NTS_TerrainJobMineBlocksRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobMineBlocksRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobMineBlocksRemove_None(reader);
    }
}
