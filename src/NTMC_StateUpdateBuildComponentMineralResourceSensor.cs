using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component mineral resource sensor). The server stamps it
/// with a sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// The payload is a resource scanner state.
/// </summary>
public class NTMC_StateUpdateBuildComponentMineralResourceSensor : NTMessageBase
{
    public NTS_StateUpdateBuildComponentResourceScanner NTS_StateUpdateBuildComponentMineralResourceSensor;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentResourceScanner_None(writer, NTS_StateUpdateBuildComponentMineralResourceSensor);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentMineralResourceSensor = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentResourceScanner_None(reader);
    }
}
