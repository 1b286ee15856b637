using UnityEngine;
using System;
using KSNet;

/// <summary>
/// Clears the plant set for a zone.
/// </summary>
public struct NTS_TerrainZonePlantsClearPlant
{
    public Int32   NTIdentityIdZone;
}
