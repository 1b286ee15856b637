using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (creature job stay init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_CreatureJobStayInit.
/// </summary>
public class NTMC_CreatureJobStayInit : NTMessageBase
{
    public NTS_CreatureJobStayInit NTS_CreatureJobStayInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobStayInit_None(writer, NTS_CreatureJobStayInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_CreatureJobStayInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobStayInit_None(reader);
    }
}
