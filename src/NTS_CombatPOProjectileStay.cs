using System;
using UnityEngine;

/// <summary>
/// A projectile object that stays in the world after its hit (e.g. what a rocket leaves behind),
/// at a position and rotation.
/// </summary>
public struct NTS_CombatPOProjectileStay
{
    public Int64      TimeStamp;
    public Int32      ItemID;
    public Vector3    Position;
    public Quaternion Rotation;
}
