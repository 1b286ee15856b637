using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component reactor component connect). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentReactorComponentConnect.
/// </summary>
public class NTMC_BuildComponentReactorComponentConnect : NTMessageBase
{
    public NTS_BuildComponentReactorComponentConnect NTS_BuildComponentReactorComponentConnect;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentReactorComponentConnect_None(writer, NTS_BuildComponentReactorComponentConnect);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentReactorComponentConnect = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentReactorComponentConnect_None(reader);
    }
}
