using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (creature equip item): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CreatureEquipItem : NTMessageBase
{
    public int SequenzID;
    public NTS_CreatureEquipItem NTS_CreatureEquipItem;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureEquipItem_None(writer, NTS_CreatureEquipItem);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CreatureEquipItem = Unity.GeneratedNetworkCode._ReadNTS_CreatureEquipItem_None(reader);
    }
}
