using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (ai destroy group): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_AIDestroyGroup : NTMessageBase
{
    public int SequenzID;
    public NTS_AIDestroyGroup NTS_AIDestroyGroup;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_AIDestroyGroup_None(writer, NTS_AIDestroyGroup);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_AIDestroyGroup = Unity.GeneratedNetworkCode._ReadNTS_AIDestroyGroup_None(reader);
    }
}
