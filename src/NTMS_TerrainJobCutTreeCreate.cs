using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (terrain job): the server has applied a player's marks and the clients
/// replay them, in the order of SequenzID.
/// </summary>
public class NTMS_TerrainJobCutTreeCreate : NTMessageBase
{
    public int SequenzID;
    public NTS_TerrainJobCutTreeCreate NTS_TerrainJobCutTreeCreate;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutTreeCreate_None(writer, NTS_TerrainJobCutTreeCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_TerrainJobCutTreeCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutTreeCreate_None(reader);
    }
}
