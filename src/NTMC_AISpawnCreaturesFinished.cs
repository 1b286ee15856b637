using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server report (a i spawn creatures finished): the client has spawned the creatures the
/// server spawned, so the server counts them as started on one more machine.
/// </summary>
public class NTMC_AISpawnCreaturesFinished : NTMessageBase
{
    public NTS_AISpawnCreaturesFinished NTS_AISpawnCreaturesFinished;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_AISpawnCreaturesFinished_None(writer, NTS_AISpawnCreaturesFinished);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_AISpawnCreaturesFinished = Unity.GeneratedNetworkCode._ReadNTS_AISpawnCreaturesFinished_None(reader);
    }
}
