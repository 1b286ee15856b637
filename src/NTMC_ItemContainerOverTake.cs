using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (item container over take). The server checks it, applies it and sends the result on
/// to the clients as NTMS_ItemContainerOverTake.
/// </summary>
public class NTMC_ItemContainerOverTake : NTMessageBase
{
    public NTS_ItemContainerOverTake NTS_ItemContainerOverTake;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_ItemContainerOverTake_None(writer, NTS_ItemContainerOverTake);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_ItemContainerOverTake = Unity.GeneratedNetworkCode._ReadNTS_ItemContainerOverTake_None(reader);
    }
}
