/*
 * Value struct with a timestamp, a mineral-resource-source identity and an Int32 count.
 */
using UnityEngine;
using System;

public struct NTS_TerrainMineralResourceChangeCount
{
    public Int64 TimeStamp;
    public Int32    NTIdentityIDTerrainMineralResourceSource;
    public Int32    Count;
}
