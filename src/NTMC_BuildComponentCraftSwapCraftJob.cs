using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component craft swap craft job). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentCraftSwapCraftJob.
/// </summary>
public class NTMC_BuildComponentCraftSwapCraftJob : NTMessageBase
{
    public NTS_BuildComponentCraftSwapCraftJob NTS_BuildComponentCraftSwapCraftJob;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftSwapCraftJob_None(writer, NTS_BuildComponentCraftSwapCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentCraftSwapCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftSwapCraftJob_None(reader);
    }
}
