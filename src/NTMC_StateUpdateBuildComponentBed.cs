using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component bed). The server stamps it with a sequence id and
/// the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentBed : NTMessageBase
{
    public NTS_StateUpdateBuildComponentBed NTS_StateUpdateBuildComponentBed;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentBed_None(writer, NTS_StateUpdateBuildComponentBed);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentBed = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentBed_None(reader);
    }
}
