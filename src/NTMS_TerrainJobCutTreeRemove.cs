using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobCutTreeRemove : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobCutTreeRemove NTS_TerrainJobCutTreeRemove;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutTreeRemove_None(writer, NTS_TerrainJobCutTreeRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobCutTreeRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutTreeRemove_None(reader);
    }
}
