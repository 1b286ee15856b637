using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component craft delete craft job). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentCraftDeleteCraftJob.
/// </summary>
public class NTMC_BuildComponentCraftDeleteCraftJob : NTMessageBase
{
    public NTS_BuildComponentCraftDeleteCraftJob NTS_BuildComponentCraftDeleteCraftJob;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftDeleteCraftJob_None(writer, NTS_BuildComponentCraftDeleteCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentCraftDeleteCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftDeleteCraftJob_None(reader);
    }
}
