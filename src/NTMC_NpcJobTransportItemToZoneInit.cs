using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job transport item to zone init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobTransportItemToZoneInit.
/// </summary>
public class NTMC_NpcJobTransportItemToZoneInit : NTMessageBase
{
    public NTS_NpcJobTransportItemToZoneInit NTS_NpcJobTransportItemToZoneInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTransportItemToZoneInit_None(writer, NTS_NpcJobTransportItemToZoneInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobTransportItemToZoneInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTransportItemToZoneInit_None(reader);
    }
}
