using System;
using UnityEngine;

/// <summary>
/// A lightning strike of the weather at a position.
/// </summary>
public struct NTS_WeatherSpawnLightingStrike
{
    public Vector3 Position;
    public Int32   Seed;
}
