using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (creature pick up item unit): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CreaturePickUpItemUnit : NTMessageBase
{
    public int SequenzID;
    public NTS_CreaturePickUpItemUnit NTS_CreaturePickUpItemUnit;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreaturePickUpItemUnit_None(writer, NTS_CreaturePickUpItemUnit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CreaturePickUpItemUnit = Unity.GeneratedNetworkCode._ReadNTS_CreaturePickUpItemUnit_None(reader);
    }
}
