using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (ai radio message update). The server checks it, applies it and sends the result on
/// to the clients as NTMS_AIRadioMessageUpdate.
/// </summary>
public class NTMC_AIRadioMessageUpdate : NTMessageBase
{
    public NTS_AIRadioMessageUpdate NTS_AIRadioMessageUpdate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_AIRadioMessageUpdate_None(writer, NTS_AIRadioMessageUpdate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_AIRadioMessageUpdate = Unity.GeneratedNetworkCode._ReadNTS_AIRadioMessageUpdate_None(reader);
    }
}
