using System;
using UnityEngine;

/// <summary>
/// Creation or change of a terrain zone over a set of terrain blocks.
/// </summary>
public struct NTS_TerrainZoneInfoTotal
{
    public Int64 TimeStamp;
    public Int32 OwnerID;
    public Int32 NTIdentidyID;
    public TerrainZone.TYPE Type;
    public PlayerTerrainZoneController.CREATE_MODE CreateMode;
    public Int32[] TerrainBlockIndices;
}
