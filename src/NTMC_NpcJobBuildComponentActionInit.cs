using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job build component action init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobCraftInit.
/// </summary>
public class NTMC_NpcJobBuildComponentActionInit : NTMessageBase
{
    public NTS_NpcJobBuildComponentActionInit NTS_NpcJobBuildComponentActionInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobBuildComponentActionInit_None(writer, NTS_NpcJobBuildComponentActionInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobBuildComponentActionInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobBuildComponentActionInit_None(reader);
    }
}
