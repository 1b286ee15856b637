using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component power switch). The server stamps it with a
/// sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentPowerSwitch : NTMessageBase
{
    public NTS_StateUpdateBuildComponentPowerSwitch NTS_StateUpdateBuildComponentPowerSwitch;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentPowerSwitch_None(writer, NTS_StateUpdateBuildComponentPowerSwitch);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentPowerSwitch = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentPowerSwitch_None(reader);
    }
}
