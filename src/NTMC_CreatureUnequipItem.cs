using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (creature unequip item). The server checks it, applies it and sends the result on
/// to the clients as NTMS_CreatureUnequipItem.
/// </summary>
public class NTMC_CreatureUnequipItem : NTMessageBase
{
    public NTS_CreatureUnequipItem NTS_CreatureUnequipItem;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_CreatureUnequipItem_None(writer, NTS_CreatureUnequipItem);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_CreatureUnequipItem = Unity.GeneratedNetworkCode._ReadNTS_CreatureUnequipItem_None(reader);
    }
}
