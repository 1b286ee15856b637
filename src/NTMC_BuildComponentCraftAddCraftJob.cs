using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component craft add craft job). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentCraftAddCraftJob.
/// </summary>
public class NTMC_BuildComponentCraftAddCraftJob : NTMessageBase
{
    public NTS_BuildComponentCraftAddCraftJob NTS_BuildComponentCraftAddCraftJob;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftAddCraftJob_None(writer, NTS_BuildComponentCraftAddCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentCraftAddCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftAddCraftJob_None(reader);
    }
}
