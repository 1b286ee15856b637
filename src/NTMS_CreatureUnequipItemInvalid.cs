using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client message (creature unequip item invalid): the server has applied it and the clients replay it, in
/// the order of SequenzID.
/// </summary>
public class NTMS_CreatureUnequipItemInvalid : NTMessageBase
{
    public int SequenzID;
    public NTS_CreatureUnequipItemInvalid NTS_CreatureUnequipItemInvalid;

    /// <summary>
    /// The wire order is SequenzID, then the payload; Deserialize reads the same order.
    /// </summary>
    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_CreatureUnequipItemInvalid_None(writer, NTS_CreatureUnequipItemInvalid);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (int)reader.ReadPackedUInt32();
        NTS_CreatureUnequipItemInvalid = Unity.GeneratedNetworkCode._ReadNTS_CreatureUnequipItemInvalid_None(reader);
    }
}
