using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component resource burn add burn job). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentRecouceBurnAddRBJob.
/// </summary>
public class NTMC_BuildComponentRecouceBurnAddRBJob : NTMessageBase
{
    public NTS_BuildComponentRecouceBurnAddRBJob NTS_BuildComponentRecouceBurnAddRBJob;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentRecouceBurnAddRBJob_None(writer, NTS_BuildComponentRecouceBurnAddRBJob);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentRecouceBurnAddRBJob = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentRecouceBurnAddRBJob_None(reader);
    }
}
