using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component reactor component). The server stamps it with a
/// sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentReactorComponent : NTMessageBase
{
    public NTS_StateUpdateBuildComponentReactorComponent NTS_StateUpdateBuildComponentReactorComponent;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentReactorComponent_None(writer, NTS_StateUpdateBuildComponentReactorComponent);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentReactorComponent = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentReactorComponent_None(reader);
    }
}
