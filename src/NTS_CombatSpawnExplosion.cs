using System;
using UnityEngine;

/// <summary>
/// Spawn of an explosion effect at a position, with the owner and item that caused it.
/// </summary>
public struct NTS_CombatSpawnExplosion
{
    public Int64             TimeStamp;
    public Vector3           Position;
    public Int32             ExplosionEffectID;
    public NTS_ExplosionInfo NTS_ExplosionInfo;
}
