using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (item containers spawn): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_ItemContainersSpawn : NTMessageBase
{
    public int SequenzID;
    public NTS_ItemContainersSpawn NTS_ItemContainersSpawn;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_ItemContainersSpawn_None(writer, NTS_ItemContainersSpawn);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_ItemContainersSpawn = Unity.GeneratedNetworkCode._ReadNTS_ItemContainersSpawn_None(reader);
    }
}
