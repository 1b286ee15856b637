using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build door t p n l). The server stamps it with a sequence id and
/// the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildDoorTPNL : NTMessageBase
{
    public NTS_StateUpdateBuildDoorTPNL NTS_StateUpdateBuildDoorTPNL;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildDoorTPNL_None(writer, NTS_StateUpdateBuildDoorTPNL);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildDoorTPNL = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildDoorTPNL_None(reader);
    }
}
