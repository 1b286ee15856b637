using System;
using UnityEngine;

/// <summary>
/// Spawn of an artillery projectile from a build component along a precomputed flight path.
/// </summary>
public struct NTS_CombatSpawnArtilleryProjectile
{
    public Int32 NTIdentityBuildComponent;
    public Int64 TimeStamp;
    public Int32 Seed;
    public Single Accuracy;
    public TFlightPath.NTS_FlightPath NTS_FlightPath;
}
