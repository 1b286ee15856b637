using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player takes back its marks of build components to be
/// taken down (a tear-down drag with X held). The server applies it for the player's owner id.
/// </summary>
public class NTMC_TerrainJobDestroyBuildComponentRemove : NTMessageBase
{
    public NTS_TerrainJobDestroyBuildComponentRemove NTS_TerrainJobDestroyBuildComponentRemove;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobDestroyBuildComponentRemove_None(writer, NTS_TerrainJobDestroyBuildComponentRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobDestroyBuildComponentRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobDestroyBuildComponentRemove_None(reader);
    }
}
