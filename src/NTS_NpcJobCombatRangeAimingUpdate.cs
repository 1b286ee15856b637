/*
 * Value struct with a timestamp, a creature identity, an aiming flag and a random seed.
 */
using UnityEngine;
using System;

public struct NTS_NpcJobCombatRangeAimingUpdate
{
    public Int64 TimeStamp;
    public Int32  NTIdentityCreature;
    public Boolean IsAiming;

    public int RandomSeed;
}
