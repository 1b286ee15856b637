using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player takes back marks of targets. The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobCutPlantRemove.
/// </summary>
public class NTMC_TerrainJobCutPlantRemove : NTMessageBase
{
    public NTS_TerrainJobCutPlantRemove NTS_TerrainJobCutPlantRemove;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutPlantRemove_None(writer, NTS_TerrainJobCutPlantRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobCutPlantRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutPlantRemove_None(reader);
    }
}
