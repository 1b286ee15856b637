using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job combat range init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobCombatRangeInit.
/// </summary>
public class NTMC_NpcJobCombatRangeInit : NTMessageBase
{
    public NTS_NpcJobCombatRangeInit NTS_NpcJobCombatRangeInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobCombatRangeInit_None(writer, NTS_NpcJobCombatRangeInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobCombatRangeInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobCombatRangeInit_None(reader);
    }
}
