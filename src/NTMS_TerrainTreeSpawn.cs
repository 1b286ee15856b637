using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain tree spawn): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_TerrainTreeSpawn : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainTreeSpawn NTS_TerrainTreeSpawn;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainTreeSpawn_None(writer, NTS_TerrainTreeSpawn);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainTreeSpawn = Unity.GeneratedNetworkCode._ReadNTS_TerrainTreeSpawn_None(reader);
    }
}
