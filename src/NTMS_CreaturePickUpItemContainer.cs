using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (creature pick up item container): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CreaturePickUpItemContainer : NTMessageBase
{
    public int SequenzID;
    public NTS_CreaturePickUpItemContainer NTS_CreaturePickUpItemContainer;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreaturePickUpItemContainer_None(writer, NTS_CreaturePickUpItemContainer);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CreaturePickUpItemContainer = Unity.GeneratedNetworkCode._ReadNTS_CreaturePickUpItemContainer_None(reader);
    }
}
