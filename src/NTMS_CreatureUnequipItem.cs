using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (creature unequip item): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CreatureUnequipItem : NTMessageBase
{
    public int SequenzID;
    public NTS_CreatureUnequipItem NTS_CreatureUnequipItem;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureUnequipItem_None(writer, NTS_CreatureUnequipItem);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CreatureUnequipItem = Unity.GeneratedNetworkCode._ReadNTS_CreatureUnequipItem_None(reader);
    }
}
