using System;
using UnityEngine;

/// <summary>
/// Burning added to one creature, with its damage and times.
/// </summary>
public struct NTS_SEBurningAddWT
{
    public Int32  SEID;
    public Int32  NTIdentityIDCreature;
    public Single CurrentDamage;
    public Single ShockTime;
    public Single ImmobilizedTime;
}
