using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (item containers spawn). The server spawns them and sends them on to the
/// clients as NTMS_ItemContainersSpawn.
/// </summary>
public class NTMC_ItemContainersSpawn : NTMessageBase
{
    public NTS_ItemContainersSpawn NTS_ItemContainersSpawn;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_ItemContainersSpawn_None(writer, NTS_ItemContainersSpawn);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_ItemContainersSpawn = Unity.GeneratedNetworkCode._ReadNTS_ItemContainersSpawn_None(reader);
    }
}
