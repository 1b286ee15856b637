using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component sprinkler). The server stamps it with a sequence
/// id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentSprinkler : NTMessageBase
{
    public NTS_StateUpdateBuildComponentSprinkler NTS_StateUpdateBuildComponentSprinkler;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentSprinkler_None(writer, NTS_StateUpdateBuildComponentSprinkler);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentSprinkler = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentSprinkler_None(reader);
    }
}
