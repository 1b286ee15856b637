using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job build build component pre init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobBuildBuildComponentPreInit.
/// </summary>
public class NTMC_NpcJobBuildBuildComponentPreInit : NTMessageBase
{
    public NTS_NpcJobBuildBuildComponentPreInit NTS_NpcJobBuildBuildComponentPreInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobBuildBuildComponentPreInit_None(writer, NTS_NpcJobBuildBuildComponentPreInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobBuildBuildComponentPreInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobBuildBuildComponentPreInit_None(reader);
    }
}
