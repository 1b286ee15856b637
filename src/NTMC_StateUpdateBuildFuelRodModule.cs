using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build fuel rod module). The server stamps it with a sequence id
/// and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildFuelRodModule : NTMessageBase
{
    public NTS_StateUpdateBuildFuelRodModule NTS_StateUpdateBuildFuelRodModule;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildFuelRodModule_None(writer, NTS_StateUpdateBuildFuelRodModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildFuelRodModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildFuelRodModule_None(reader);
    }
}
