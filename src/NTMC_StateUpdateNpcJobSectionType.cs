using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (npc job section type). The server stamps it with a sequence id
/// and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateNpcJobSectionType : NTMessageBase
{
    public NTS_StateUpdateNpcJobSectionType NTS_StateUpdateNpcJobSectionType;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcJobSectionType_None(writer, NTS_StateUpdateNpcJobSectionType);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateNpcJobSectionType = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcJobSectionType_None(reader);
    }
}
