using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain zone plants clear plant): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_TerrainZonePlantsClearPlant : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainZonePlantsClearPlant NTS_TerrainZonePlantsClearPlant;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainZonePlantsClearPlant_None(writer, NTS_TerrainZonePlantsClearPlant);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainZonePlantsClearPlant = Unity.GeneratedNetworkCode._ReadNTS_TerrainZonePlantsClearPlant_None(reader);
    }
}
