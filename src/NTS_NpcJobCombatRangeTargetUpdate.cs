/*
 * Value struct with a timestamp, creature and target identities, a type byte and a random seed.
 */
using UnityEngine;
using System;

public struct NTS_NpcJobCombatRangeTargetUpdate
{
    public Int64  TimeStamp;
    public Int32  NTIdentityCreature;
    public Int32  NTIdentityTarget;
    public byte  Type;

    public int RandomSeed;
}
