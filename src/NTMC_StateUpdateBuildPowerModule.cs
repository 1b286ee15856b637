using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build power module). The server stamps it with a sequence id and
/// the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildPowerModule : NTMessageBase
{
    public NTS_StateUpdateBuildPowerModule NTS_StateUpdateBuildPowerModule;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildPowerModule_None(writer, NTS_StateUpdateBuildPowerModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildPowerModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildPowerModule_None(reader);
    }
}
