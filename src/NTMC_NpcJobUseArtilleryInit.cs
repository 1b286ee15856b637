using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job use artillery init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobUseArtilleryInit.
/// </summary>
public class NTMC_NpcJobUseArtilleryInit : NTMessageBase
{
    public NTS_NpcJobUseArtilleryInit NTS_NpcJobUseArtilleryInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobUseArtilleryInit_None(writer, NTS_NpcJobUseArtilleryInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobUseArtilleryInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobUseArtilleryInit_None(reader);
    }
}
