using UnityEngine.Networking;

/// <summary>
/// Client-to-server choice of the field to research. The server checks it and sends it on to the
/// clients as NTMS_ScienceSetProgressInfo, or NTMS_ScienceActionInvalid back to the client.
/// </summary>
public class NTMC_ScienceSetProgressInfo : NTMessageBase
{
    public NTS_ScienceSetProgressInfo NTS_ScienceSetProgressInfo;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_ScienceSetProgressInfo_None(writer, NTS_ScienceSetProgressInfo);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_ScienceSetProgressInfo = Unity.GeneratedNetworkCode._ReadNTS_ScienceSetProgressInfo_None(reader);
    }
}
