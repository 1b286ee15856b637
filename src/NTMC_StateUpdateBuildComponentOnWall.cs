using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component on wall). The server stamps it with a sequence id
/// and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentOnWall : NTMessageBase
{
    public NTS_StateUpdateBuildComponentOnWall NTS_StateUpdateBuildComponentOnWall;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentOnWall_None(writer, NTS_StateUpdateBuildComponentOnWall);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentOnWall = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentOnWall_None(reader);
    }
}
