using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (npc status settings). The server stamps it with a sequence id and
/// the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateNpcStatusSettings : NTMessageBase
{
    public NTS_StateUpdateNpcStatusSettings NTS_StateUpdateNpcStatusSettings;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcStatusSettings_None(writer, NTS_StateUpdateNpcStatusSettings);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateNpcStatusSettings = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcStatusSettings_None(reader);
    }
}
