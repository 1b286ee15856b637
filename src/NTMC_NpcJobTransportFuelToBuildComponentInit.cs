using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job transport fuel to build component init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobTransportFuelToBuildComponentInit.
/// </summary>
public class NTMC_NpcJobTransportFuelToBuildComponentInit : NTMessageBase
{
    public NTS_NpcJobTransportFuelToBuildComponentInit NTS_NpcJobTransportFuelToBuildComponentInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportFuelToBuildComponentInit_None(writer, NTS_NpcJobTransportFuelToBuildComponentInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobTransportFuelToBuildComponentInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportFuelToBuildComponentInit_None(reader);
    }
}
