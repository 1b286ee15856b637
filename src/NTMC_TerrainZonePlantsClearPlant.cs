using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain zone plants clear plant). The server checks it, applies it and sends the result on
/// to the clients as NTMS_TerrainZonePlantsClearPlant.
/// </summary>
public class NTMC_TerrainZonePlantsClearPlant : NTMessageBase
{
    public NTS_TerrainZonePlantsClearPlant NTS_TerrainZonePlantsClearPlant;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainZonePlantsClearPlant_None(writer, NTS_TerrainZonePlantsClearPlant);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainZonePlantsClearPlant = Unity.GeneratedNetworkCode._ReadNTS_TerrainZonePlantsClearPlant_None(reader);
    }
}
