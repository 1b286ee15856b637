using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (item container transport type). The server stamps it with a
/// sequence id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateItemContainerTransportType : NTMessageBase
{
    public NTS_StateUpdateItemContainerTransportType NTS_StateUpdateItemContainerTransportType;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateItemContainerTransportType_None(writer, NTS_StateUpdateItemContainerTransportType);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateItemContainerTransportType = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateItemContainerTransportType_None(reader);
    }
}
