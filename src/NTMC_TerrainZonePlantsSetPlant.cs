using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain zone plants set plant). The server checks it, applies it and sends the result on
/// to the clients as NTMS_TerrainZonePlantsSetPlant.
/// </summary>
public class NTMC_TerrainZonePlantsSetPlant : NTMessageBase
{
    public NTS_TerrainZonePlantsSetPlant NTS_TerrainZonePlantsSetPlant;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainZonePlantsSetPlant_None(writer, NTS_TerrainZonePlantsSetPlant);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainZonePlantsSetPlant = Unity.GeneratedNetworkCode._ReadNTS_TerrainZonePlantsSetPlant_None(reader);
    }
}
