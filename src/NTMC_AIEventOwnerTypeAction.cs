using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (ai event owner type action). The server checks it, applies it and sends the result on
/// to the clients as NTMS_AIEventOwnerTypeAction.
/// </summary>
public class NTMC_AIEventOwnerTypeAction : NTMessageBase
{
    public NTS_AIEventOwnerTypeAction NTS_AIEventOwnerTypeAction;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_AIEventOwnerTypeAction_None(writer, NTS_AIEventOwnerTypeAction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_AIEventOwnerTypeAction = Unity.GeneratedNetworkCode._ReadNTS_AIEventOwnerTypeAction_None(reader);
    }
}
