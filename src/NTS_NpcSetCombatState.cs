/*
 * Value struct with an NPC identity, a combat-state flag and an InvalidType byte.
 */
using System;
using UnityEngine;

public struct NTS_NpcSetCombatState
{
    public Int32   NTIdentityIDNpc;    
    public Boolean IsInCombatState;
    public byte    InvalidType;
}
