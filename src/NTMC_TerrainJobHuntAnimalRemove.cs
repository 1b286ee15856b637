using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (terrain job): the player takes back marks of targets. The server applies it and
/// sends the result on to the clients as NTMS_TerrainJobHuntAnimalRemove.
/// </summary>
public class NTMC_TerrainJobHuntAnimalRemove : NTMessageBase
{
    public NTS_TerrainJobHuntAnimalRemove NTS_TerrainJobHuntAnimalRemove;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainJobHuntAnimalRemove_None(writer, NTS_TerrainJobHuntAnimalRemove);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainJobHuntAnimalRemove = Unity.GeneratedNetworkCode._ReadNTS_TerrainJobHuntAnimalRemove_None(reader);
    }
}
