using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component disposal). The server stamps it with a sequence
/// id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentDisposal : NTMessageBase
{
    public NTS_StateUpdateBuildComponentDisposal NTS_StateUpdateBuildComponentDisposal;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentDisposal_None(writer, NTS_StateUpdateBuildComponentDisposal);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentDisposal = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentDisposal_None(reader);
    }
}
