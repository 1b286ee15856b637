using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (b c m priority). The server stamps it with a sequence id and the
/// sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateBCMPriority : NTMessageBase
{
    public NTS_StateUpdateBCMPriority NTS_StateUpdateBCMPriority;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateBCMPriority_None(writer, NTS_StateUpdateBCMPriority);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateBCMPriority = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateBCMPriority_None(reader);
    }
}
