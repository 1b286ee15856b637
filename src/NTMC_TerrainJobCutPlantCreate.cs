using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player marks targets to be worked (a terrain job tool's drag). The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobCutPlantCreate.
/// </summary>
public class NTMC_TerrainJobCutPlantCreate : NTMessageBase
{
    public NTS_TerrainJobCutPlantCreate NTS_TerrainJobCutPlantCreate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutPlantCreate_None(writer, NTS_TerrainJobCutPlantCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobCutPlantCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutPlantCreate_None(reader);
    }
}
