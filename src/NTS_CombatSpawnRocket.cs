using System;
using UnityEngine;

/// <summary>
/// Spawn of a rocket fired by an npc: start position, direction and speed.
/// </summary>
public struct NTS_CombatSpawnRocket
{
    public Int64   TimeStamp;
    public Int32   NTIdentityNpc;
    public Vector3 Position;
    public Vector3 Direction;
    public Single  Speed;
}
