using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc set combat state). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcSetCombatState.
/// </summary>
public class NTMC_NpcSetCombatState : NTMessageBase
{
    public NTS_NpcSetCombatState NTS_NpcSetCombatState;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcSetCombatState_None(writer, NTS_NpcSetCombatState);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcSetCombatState = Unity.GeneratedNetworkCode._ReadNTS_NpcSetCombatState_None(reader);
    }
}
