using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Server-to-client terrain map while the host changes it in the new game menu. LastUpdateID lets a
/// client drop an update older than one it already applied.
/// </summary>
public class NTMS_NewGameTerrainMapUpdate : NTMessageBase
{
    public Int32 LastUpdateID;

    public NTS_TerrainMap NTS_TerrainMap;

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((UInt32)LastUpdateID);
        Unity.GeneratedNetworkCode._WriteNTS_TerrainMap_None(writer, NTS_TerrainMap);
    }

    public override void Deserialize(NetworkReader reader)
    {
        LastUpdateID = (Int32)reader.ReadPackedUInt32();
        NTS_TerrainMap = Unity.GeneratedNetworkCode._ReadNTS_TerrainMap_None(reader);
    }
}
