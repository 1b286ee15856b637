using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server state update (change name). The server stamps it with a sequence id and the
/// sender as owner and sends it on to all clients as the NTMS_ message.
/// </summary>
public class NTMC_StateUpdateChangeName : NTMessageBase
{
    public NTS_StateUpdateChangeName NTS_StateUpdateChangeName;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_StateUpdateChangeName_None(writer, NTS_StateUpdateChangeName);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_StateUpdateChangeName = Unity.GeneratedNetworkCode._ReadNTS_StateUpdateChangeName_None(reader);
    }
}
