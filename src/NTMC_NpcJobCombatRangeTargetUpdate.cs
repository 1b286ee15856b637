using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job combat range target update). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobCombatRangeTargetUpdate.
/// </summary>
public class NTMC_NpcJobCombatRangeTargetUpdate : NTMessageBase
{
    public NTS_NpcJobCombatRangeTargetUpdate NTS_NpcJobCombatRangeTargetUpdate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobCombatRangeTargetUpdate_None(writer, NTS_NpcJobCombatRangeTargetUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobCombatRangeTargetUpdate = Unity.GeneratedNetworkCode._ReadNTS_NpcJobCombatRangeTargetUpdate_None(reader);
    }
}
