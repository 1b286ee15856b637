using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component turret). The server stamps it with a sequence id
/// and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentTurret : NTMessageBase
{
    public NTS_StateUpdateBuildComponentTurret NTS_StateUpdateBuildComponentTurret;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentTurret_None(writer, NTS_StateUpdateBuildComponentTurret);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentTurret = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentTurret_None(reader);
    }
}
