using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client-to-server request (npc job terrain plant harvest init). The server checks it, applies it and sends the result on
/// to the clients as NTMS_NpcJobTerrainPlantHarvestInit.
/// </summary>
public class NTMC_NpcJobTerrainPlantHarvestInit : NTMessageBase
{
    public NTS_NpcJobTerrainPlantHarvestInit NTS_NpcJobTerrainPlantHarvestInit;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_NpcJobTerrainPlantHarvestInit_None(writer, NTS_NpcJobTerrainPlantHarvestInit);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_NpcJobTerrainPlantHarvestInit = Unity.GeneratedNetworkCode._ReadNTS_NpcJobTerrainPlantHarvestInit_None(reader);
    }
}
