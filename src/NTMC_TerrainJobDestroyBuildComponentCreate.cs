using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player marks build components to be taken down (a
/// tear-down drag). The server applies it for the player's owner id.
/// </summary>
public class NTMC_TerrainJobDestroyBuildComponentCreate : NTMessageBase
{
    public NTS_TerrainJobDestroyBuildComponentCreate NTS_TerrainJobDestroyBuildComponentCreate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobDestroyBuildComponentCreate_None(writer, NTS_TerrainJobDestroyBuildComponentCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobDestroyBuildComponentCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobDestroyBuildComponentCreate_None(reader);
    }
}
