using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build forbid module). The server stamps it with a sequence id and
/// the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildForbidModule : NTMessageBase
{
    public NTS_StateUpdateBuildForbidModule NTS_StateUpdateBuildForbidModule;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildForbidModule_None(writer, NTS_StateUpdateBuildForbidModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildForbidModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildForbidModule_None(reader);
    }
}
