using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (move build component action). The server checks it, applies it and sends the result on
/// to the clients as NTMS_MoveBuildComponentAction.
/// </summary>
public class NTMC_MoveBuildComponentAction : NTMessageBase
{
    public NTS_MoveBuildComponentAction NTS_MoveBuildComponentAction;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_MoveBuildComponentAction_None(writer, NTS_MoveBuildComponentAction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_MoveBuildComponentAction = Unity.GeneratedNetworkCode._ReadNTS_MoveBuildComponentAction_None(reader);
    }
}
