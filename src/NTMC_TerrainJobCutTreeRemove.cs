using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player takes back marks of targets. The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobCutTreeRemove.
/// </summary>
public class NTMC_TerrainJobCutTreeRemove : NTMessageBase
{
    public NTS_TerrainJobCutTreeRemove NTS_TerrainJobCutTreeRemove;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutTreeRemove_None(writer, NTS_TerrainJobCutTreeRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobCutTreeRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutTreeRemove_None(reader);
    }
}
