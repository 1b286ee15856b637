using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (a creature's main state): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CreatureMainStatusUpdate : NTMessageBase
{
    public int SequenzID;
    public NTS_CreatureMainStatusUpdate NTS_CreatureMainStatusUpdate;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureMainStatusUpdate_None(writer, NTS_CreatureMainStatusUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CreatureMainStatusUpdate = Unity.GeneratedNetworkCode._ReadNTS_CreatureMainStatusUpdate_None(reader);
    }
}
