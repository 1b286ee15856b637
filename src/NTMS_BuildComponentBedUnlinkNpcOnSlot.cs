using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (build component bed unlink npc on slot): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_BuildComponentBedUnlinkNpcOnSlot : NTMessageBase
{
    public int SequenzID;
    public NTS_BuildComponentBedUnlinkNpcOnSlot NTS_BuildComponentBedUnlinkNpcOnSlot;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentBedUnlinkNpcOnSlot_None(writer, NTS_BuildComponentBedUnlinkNpcOnSlot);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_BuildComponentBedUnlinkNpcOnSlot = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentBedUnlinkNpcOnSlot_None(reader);
    }
}
