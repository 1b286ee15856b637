using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component lightning protector). The server stamps it with a
/// sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentLightningProtector : NTMessageBase
{
    public NTS_StateUpdateBuildComponentLightningProtector NTS_StateUpdateBuildComponentLightningProtector;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentLightningProtector_None(writer, NTS_StateUpdateBuildComponentLightningProtector);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentLightningProtector = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentLightningProtector_None(reader);
    }
}
