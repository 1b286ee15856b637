using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job terrain plant prepare init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobTerrainPlantPrepareInit.
/// </summary>
public class NTMC_NpcJobTerrainPlantPrepareInit : NTMessageBase
{
    public NTS_NpcJobTerrainPlantPrepareInit NTS_NpcJobTerrainPlantPrepareInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTerrainPlantPrepareInit_None(writer, NTS_NpcJobTerrainPlantPrepareInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobTerrainPlantPrepareInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTerrainPlantPrepareInit_None(reader);
    }
}
