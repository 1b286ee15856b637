using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job make science init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobMakeScienceInit.
/// </summary>
public class NTMC_NpcJobMakeScienceInit : NTMessageBase
{
    public NTS_NpcJobMakeScienceInit NTS_NpcJobMakeScienceInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobMakeScienceInit_None(writer, NTS_NpcJobMakeScienceInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobMakeScienceInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobMakeScienceInit_None(reader);
    }
}
