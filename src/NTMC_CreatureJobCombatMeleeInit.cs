using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (creature job combat melee init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_CreatureJobCombatMeleeInit.
/// </summary>
public class NTMC_CreatureJobCombatMeleeInit : NTMessageBase
{
    public NTS_CreatureJobCombatMeleeInit NTS_CreatureJobCombatMeleeInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobCombatMeleeInit_None(writer, NTS_CreatureJobCombatMeleeInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_CreatureJobCombatMeleeInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobCombatMeleeInit_None(reader);
    }
}
