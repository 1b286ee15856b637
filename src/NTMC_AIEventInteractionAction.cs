using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (ai event interaction action). The server checks it, applies it and sends the result on
/// to the clients as NTMS_AIEventInteractionAction.
/// </summary>
public class NTMC_AIEventInteractionAction : NTMessageBase
{
    public NTS_AIEventInteractionAction NTS_AIEventInteractionAction;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_AIEventInteractionAction_None(writer, NTS_AIEventInteractionAction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_AIEventInteractionAction = Unity.GeneratedNetworkCode._ReadNTS_AIEventInteractionAction_None(reader);
    }
}
