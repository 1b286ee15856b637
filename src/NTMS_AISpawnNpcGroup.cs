using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai spawn npc group): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AISpawnNpcGroup : NTMessageBase
{
    public int SequenzID;
    public NTS_AISpawnNpcGroup NTS_AISpawnNpcGroup;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AISpawnNpcGroup_None(writer, NTS_AISpawnNpcGroup);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AISpawnNpcGroup = Unity.GeneratedNetworkCode._ReadNTS_AISpawnNpcGroup_None(reader);
    }
}
