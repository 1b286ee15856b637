using System;
using UnityEngine;

/// <summary>
/// Start of a ranged combat job against a target.
/// </summary>
public struct NTS_NpcJobCombatRangeInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public Int32                  NTIdentityIDTarget;
    public byte                   Type;
    public Boolean                IsExecute;
    public Int32                  RandomSeed;
}
