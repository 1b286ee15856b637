using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (terrain zone items allowed). The server stamps it with a sequence
/// id and the sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateTerrainZoneItemsAllowed : NTMessageBase
{
    public NTS_StateUpdateTerrainZoneItemsAllowed NTS_StateUpdateTerrainZoneItemsAllowed;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateTerrainZoneItemsAllowed_None(writer, NTS_StateUpdateTerrainZoneItemsAllowed);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateTerrainZoneItemsAllowed = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateTerrainZoneItemsAllowed_None(reader);
    }
}
