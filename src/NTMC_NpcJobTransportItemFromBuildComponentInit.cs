using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job transport item from build component init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobTransportItemFromBuildComponentInit.
/// </summary>
public class NTMC_NpcJobTransportItemFromBuildComponentInit : NTMessageBase
{
    public NTS_NpcJobTransportItemFromBuildComponentInit NTS_NpcJobTransportItemFromBuildComponentInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemFromBuildComponentInit_None(writer, NTS_NpcJobTransportItemFromBuildComponentInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobTransportItemFromBuildComponentInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemFromBuildComponentInit_None(reader);
    }
}
