using System;
using UnityEngine;

/// <summary>
/// New path of a creature in melee combat or in an interaction.
/// </summary>
public struct NTS_NpcJobCombatMeleePathUpdate
{
    public NTS_CreatureJobNpcInit NTS_CreatureJobNpcInit;
    public NTS_NpcJobCombatMeleePathUpdate.TYPE Type;

    /// <summary>
    /// Which job sends the path: a melee fight or an interaction. Sent as an Int32.
    /// </summary>
    public enum TYPE
    {
        MELEE,
        INTERACT
    }
}
