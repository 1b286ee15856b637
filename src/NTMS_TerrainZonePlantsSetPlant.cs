using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain zone plants set plant): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_TerrainZonePlantsSetPlant : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainZonePlantsSetPlant NTS_TerrainZonePlantsSetPlant;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainZonePlantsSetPlant_None(writer, NTS_TerrainZonePlantsSetPlant);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainZonePlantsSetPlant = Unity.GeneratedNetworkCode._ReadNTS_TerrainZonePlantsSetPlant_None(reader);
    }
}
