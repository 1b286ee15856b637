using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai spawn npc): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AISpawnNpc : NTMessageBase
{
    public int SequenzID;
    public NTS_AISpawnNpc NTS_AISpawnNpc;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AISpawnNpc_None(writer, NTS_AISpawnNpc);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AISpawnNpc = Unity.GeneratedNetworkCode._ReadNTS_AISpawnNpc_None(reader);
    }
}
