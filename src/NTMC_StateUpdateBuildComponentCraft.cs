using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component craft). The server stamps it with a sequence id
/// and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentCraft : NTMessageBase
{
    public NTS_StateUpdateBuildComponentCraft NTS_StateUpdateBuildComponentCraft;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentCraft_None(writer, NTS_StateUpdateBuildComponentCraft);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentCraft = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentCraft_None(reader);
    }
}
