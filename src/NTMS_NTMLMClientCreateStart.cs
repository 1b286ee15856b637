using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client start of creating a new world, with the terrain map the world is made from.
/// </summary>
public class NTMS_NTMLMClientCreateStart : NTMessageBase
{
    public NTS_TerrainMap NTS_TerrainMap;

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteNTS_TerrainMap_None(writer, NTS_TerrainMap);
    }

    public override void Deserialize(NetworkReader reader)
    {
        NTS_TerrainMap = Unity.GeneratedNetworkCode._ReadNTS_TerrainMap_None(reader);
    }
}
