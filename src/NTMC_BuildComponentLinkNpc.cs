using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (build component link npc). The server checks it, applies it and sends the result on
/// to the clients as NTMS_BuildComponentLinkNpc.
/// </summary>
public class NTMC_BuildComponentLinkNpc : NTMessageBase
{
    public NTS_BuildComponentLinkNpc NTS_BuildComponentLinkNpc;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_BuildComponentLinkNpc_None(writer, NTS_BuildComponentLinkNpc);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_BuildComponentLinkNpc = Unity.GeneratedNetworkCode._ReadNTS_BuildComponentLinkNpc_None(reader);
    }
}
