using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component artillery). The server stamps it with a sequence
/// id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentArtillery : NTMessageBase
{
    public NTS_StateUpdateBuildComponentArtillery NTS_StateUpdateBuildComponentArtillery;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentArtillery_None(writer, NTS_StateUpdateBuildComponentArtillery);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentArtillery = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentArtillery_None(reader);
    }
}
