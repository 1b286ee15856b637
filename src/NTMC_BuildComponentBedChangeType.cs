using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component bed change type). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentBedChangeType.
/// </summary>
public class NTMC_BuildComponentBedChangeType : NTMessageBase
{
    public NTS_BuildComponentBedChangeType NTS_BuildComponentBedChangeType;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentBedChangeType_None(writer, NTS_BuildComponentBedChangeType);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentBedChangeType = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentBedChangeType_None(reader);
    }
}
