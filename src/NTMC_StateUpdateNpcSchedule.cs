using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (npc schedule). The server stamps it with a sequence id and the
/// sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateNpcSchedule : NTMessageBase
{
    public NTS_StateUpdateNpcSchedule NTS_StateUpdateNpcSchedule;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcSchedule_None(writer, NTS_StateUpdateNpcSchedule);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateNpcSchedule = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcSchedule_None(reader);
    }
}
