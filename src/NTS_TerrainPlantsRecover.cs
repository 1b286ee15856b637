using System;
using UnityEngine;

/// <summary>
/// Plants that recover, by their network ids.
/// </summary>
public struct NTS_TerrainPlantsRecover
{
    public Int64   TimeStamp;
    public Int32[] NTIdentidyIDs;
}
