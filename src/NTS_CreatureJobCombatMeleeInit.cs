using System;
using UnityEngine;

/// <summary>
/// Start of a melee combat job against a target.
/// </summary>
public class NTS_CreatureJobCombatMeleeInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public Int32                  NTIdentityIDTarget;
    public byte                   Type;
    public Boolean                IsInCombat;
    public Int32                  RandomSeed;
}
