using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc works at a target: a build component (craft, repair, ...), a
/// tree, a rock or an animal.
/// </summary>
public struct NTS_NpcJobBuildComponentActionInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte Type;   // NpcJobBuildComponentAction.TYPE
    public byte CheckType;   // NpcJobBuildComponentAction.CHECK_TYPE
    public Int32 NTIdentityIDTarget;   // build component, tree, rock or animal
    public Int32 SlotIndex;   // item slot taken from (EQUIP, LOOT), else -1
}
