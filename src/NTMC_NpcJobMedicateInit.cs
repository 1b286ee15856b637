using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job medicate init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobMedicateInit.
/// </summary>
public class NTMC_NpcJobMedicateInit : NTMessageBase
{
    public NTS_NpcJobMedicateInit NTS_NpcJobMedicateInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobMedicateInit_None(writer, NTS_NpcJobMedicateInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobMedicateInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobMedicateInit_None(reader);
    }
}
