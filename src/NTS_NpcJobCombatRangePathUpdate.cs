using System;
using UnityEngine;

/// <summary>
/// New path of an npc in ranged combat.
/// </summary>
public struct NTS_NpcJobCombatRangePathUpdate
{
    public NTS_CreatureJobNpcInit NTS_CreatureJobNpcInit;
}
