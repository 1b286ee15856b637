/*
 * Value struct with an NPC identity and flags for attacking animals and attacking own BCs.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateNpcCS
{
    public Int32 NTIdentityIDNpc;
    public Boolean IsAttackingAnimals;
    public Boolean IsAttackingOwnBCs;
}
