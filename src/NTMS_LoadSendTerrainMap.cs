using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client terrain map of the new world, sent while the world is created.
/// </summary>
public class NTMS_LoadSendTerrainMap : NTMessageBase
{
    public Int32 SequenzID;

    public NTS_TerrainMap NTS_TerrainMap;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)SequenzID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainMap_None(writer, NTS_TerrainMap);
    }

    public override void Deserialize(NetworkReader reader)
    {
        SequenzID = (Int32)reader.ReadPackedUInt32();
        NTS_TerrainMap = Unity.GeneratedNetworkCode._ReadNTS_TerrainMap_None(reader);
    }
}
