using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (creature job consume init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_CreatureJobConsumeInit.
/// </summary>
public class NTMC_CreatureJobConsumeInit : NTMessageBase
{
    public NTS_CreatureJobConsumeInit NTS_CreatureJobConsumeInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_CreatureJobConsumeInit_None(writer, NTS_CreatureJobConsumeInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_CreatureJobConsumeInit = Unity.GeneratedNetworkCode._ReadNTS_CreatureJobConsumeInit_None(reader);
    }
}
