using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (build component space program). The server stamps it with a
/// sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBuildComponentSpaceProgram : NTMessageBase
{
    public NTS_StateUpdateBuildComponentSpaceProgram NTS_StateUpdateBuildComponentSpaceProgram;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBuildComponentSpaceProgram_None(writer, NTS_StateUpdateBuildComponentSpaceProgram);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBuildComponentSpaceProgram = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBuildComponentSpaceProgram_None(reader);
    }
}
