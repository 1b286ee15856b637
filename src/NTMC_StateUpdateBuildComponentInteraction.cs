using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component interaction). The server stamps it with a
/// sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentInteraction : NTMessageBase
{
    public NTS_StateUpdateBuildComponentInteraction NTS_StateUpdateBuildComponentInteraction;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentInteraction_None(writer, NTS_StateUpdateBuildComponentInteraction);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentInteraction = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentInteraction_None(reader);
    }
}
