using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job equip init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobEquipInit.
/// </summary>
public class NTMC_NpcJobEquipInit : NTMessageBase
{
    public NTS_NpcJobEquipInit NTS_NpcJobEquipInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobEquipInit_None(writer, NTS_NpcJobEquipInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobEquipInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobEquipInit_None(reader);
    }
}
