using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player marks targets to be worked (a terrain job tool's drag). The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobMineBlocksCreate.
/// </summary>
public class NTMC_TerrainJobMineBlocksCreate : NTMessageBase
{
    public NTS_TerrainJobMineBlocksCreate NTS_TerrainJobMineBlocksCreate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobMineBlocksCreate_None(writer, NTS_TerrainJobMineBlocksCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobMineBlocksCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobMineBlocksCreate_None(reader);
    }
}
