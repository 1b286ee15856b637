using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component deep drilling). The server stamps it with a
/// sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentDeepDrilling : NTMessageBase
{
    public NTS_StateUpdateBuildComponentDeepDrilling NTS_StateUpdateBuildComponentDeepDrilling;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentDeepDrilling_None(writer, NTS_StateUpdateBuildComponentDeepDrilling);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentDeepDrilling = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentDeepDrilling_None(reader);
    }
}
