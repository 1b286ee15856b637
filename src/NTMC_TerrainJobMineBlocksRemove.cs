using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player takes back marks of targets. The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobMineBlocksRemove.
/// </summary>
public class NTMC_TerrainJobMineBlocksRemove : NTMessageBase
{
    public NTS_TerrainJobMineBlocksRemove NTS_TerrainJobMineBlocksRemove;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobMineBlocksRemove_None(writer, NTS_TerrainJobMineBlocksRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobMineBlocksRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobMineBlocksRemove_None(reader);
    }
}
