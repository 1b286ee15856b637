using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain zone info total): make, extend or cut a zone over blocks. The
/// server applies it and sends the result on to the clients as NTMS_TerrainZoneInfoTotal.
/// </summary>
public class NTMC_TerrainZoneInfoTotal : NTMessageBase
{
    public NTS_TerrainZoneInfoTotal NTS_TerrainZoneInfoTotal;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainZoneInfoTotal_None(writer, NTS_TerrainZoneInfoTotal);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainZoneInfoTotal = Unity.GeneratedNetworkCode._ReadNTS_TerrainZoneInfoTotal_None(reader);
    }
}
