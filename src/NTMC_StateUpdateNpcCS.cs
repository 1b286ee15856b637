using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (npc c s). The server stamps it with a sequence id and the sender
/// as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateNpcCS : NTMessageBase
{
    public NTS_StateUpdateNpcCS NTS_StateUpdateNpcCS;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcCS_None(writer, NTS_StateUpdateNpcCS);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateNpcCS = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcCS_None(reader);
    }
}
