/*
 * Value struct pairing a creature identity and timestamp with a random seed.
 */
using UnityEngine;
using System;

public struct NTS_CreatureJobCombatMeleeControllerSync
{
    public Int64 TimeStamp;
    public Int32 NTIdentityIDCreature;
    public Int32 RandomSeed;
}
