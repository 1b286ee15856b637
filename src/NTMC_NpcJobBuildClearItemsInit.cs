using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job build clear items init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobBuildClearItemsInit.
/// </summary>
public class NTMC_NpcJobBuildClearItemsInit : NTMessageBase
{
    public NTS_NpcJobBuildClearItemsInit NTS_NpcJobBuildClearItemsInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobBuildClearItemsInit_None(writer, NTS_NpcJobBuildClearItemsInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobBuildClearItemsInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobBuildClearItemsInit_None(reader);
    }
}
