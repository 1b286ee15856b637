using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component craft edit craft job). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentCraftEditCraftJob.
/// </summary>
public class NTMC_BuildComponentCraftEditCraftJob : NTMessageBase
{
    public NTS_BuildComponentCraftEditCraftJob NTS_BuildComponentCraftEditCraftJob;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftEditCraftJob_None(writer, NTS_BuildComponentCraftEditCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentCraftEditCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftEditCraftJob_None(reader);
    }
}
