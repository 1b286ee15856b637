using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (npc job sections). The server stamps it with a sequence id and
/// the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateNpcJobSections : NTMessageBase
{
    public NTS_StateUpdateNpcJobSections NTS_StateUpdateNpcJobSections;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcJobSections_None(writer, NTS_StateUpdateNpcJobSections);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateNpcJobSections = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcJobSections_None(reader);
    }
}
