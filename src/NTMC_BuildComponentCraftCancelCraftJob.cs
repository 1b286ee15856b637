using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component craft cancel craft job). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentCraftCancelCraftJob.
/// </summary>
public class NTMC_BuildComponentCraftCancelCraftJob : NTMessageBase
{
    public NTS_BuildComponentCraftCancelCraftJob NTS_BuildComponentCraftCancelCraftJob;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentCraftCancelCraftJob_None(writer, NTS_BuildComponentCraftCancelCraftJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentCraftCancelCraftJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentCraftCancelCraftJob_None(reader);
    }
}
