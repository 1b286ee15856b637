using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player marks targets to be worked (a terrain job tool's drag). The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobHuntAnimalCreate.
/// </summary>
public class NTMC_TerrainJobHuntAnimalCreate : NTMessageBase
{
    public NTS_TerrainJobHuntAnimalCreate NTS_TerrainJobHuntAnimalCreate;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobHuntAnimalCreate_None(writer, NTS_TerrainJobHuntAnimalCreate);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobHuntAnimalCreate = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobHuntAnimalCreate_None(reader);
    }
}
