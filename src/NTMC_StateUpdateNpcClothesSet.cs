using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (npc clothes set). The server stamps it with a sequence id and the
/// sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateNpcClothesSet : NTMessageBase
{
    public NTS_StateUpdateNpcClothesSet NTS_StateUpdateNpcClothesSet;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateNpcClothesSet_None(writer, NTS_StateUpdateNpcClothesSet);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateNpcClothesSet = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateNpcClothesSet_None(reader);
    }
}
