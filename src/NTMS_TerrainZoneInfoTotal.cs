using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain zone info total): the server has made, extended or cut the
/// zone and the clients replay it, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainZoneInfoTotal : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainZoneInfoTotal NTS_TerrainZoneInfoTotal;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainZoneInfoTotal_None(writer, NTS_TerrainZoneInfoTotal);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainZoneInfoTotal = Unity.GeneratedNetworkCode._ReadNTS_TerrainZoneInfoTotal_None(reader);
    }
}
