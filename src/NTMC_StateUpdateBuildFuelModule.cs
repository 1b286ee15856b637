using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build fuel module). The server stamps it with a sequence id and
/// the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildFuelModule : NTMessageBase
{
    public NTS_StateUpdateBuildFuelModule NTS_StateUpdateBuildFuelModule;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildFuelModule_None(writer, NTS_StateUpdateBuildFuelModule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildFuelModule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildFuelModule_None(reader);
    }
}
