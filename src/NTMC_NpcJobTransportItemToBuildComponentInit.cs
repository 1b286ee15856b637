using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job transport item to build component init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobTransportItemToBuildComponentInit.
/// </summary>
public class NTMC_NpcJobTransportItemToBuildComponentInit : NTMessageBase
{
    public NTS_NpcJobTransportItemToBuildComponentInit NTS_NpcJobTransportItemToBuildComponentInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemToBuildComponentInit_None(writer, NTS_NpcJobTransportItemToBuildComponentInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobTransportItemToBuildComponentInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemToBuildComponentInit_None(reader);
    }
}
