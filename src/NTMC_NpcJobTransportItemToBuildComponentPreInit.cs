using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job transport item to build component pre init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobTransportItemToBuildComponentPreInit.
/// </summary>
public class NTMC_NpcJobTransportItemToBuildComponentPreInit : NTMessageBase
{
    public NTS_NpcJobTransportItemToBuildComponentPreInit NTS_NpcJobTransportItemToBuildComponentPreInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemToBuildComponentPreInit_None(writer, NTS_NpcJobTransportItemToBuildComponentPreInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobTransportItemToBuildComponentPreInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemToBuildComponentPreInit_None(reader);
    }
}
