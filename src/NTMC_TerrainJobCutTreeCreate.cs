using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player marks targets to be worked (a terrain job tool's drag). The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobCutTreeCreate.
/// </summary>
public class NTMC_TerrainJobCutTreeCreate : NTMessageBase
{
    public NTS_TerrainJobCutTreeCreate NTS_TerrainJobCutTreeCreate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobCutTreeCreate_None(writer, NTS_TerrainJobCutTreeCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobCutTreeCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobCutTreeCreate_None(reader);
    }
}
