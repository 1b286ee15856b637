using System;
using UnityEngine;

/// <summary>
/// Skill value an npc gained. NTIdentityIDNpc -1 means none (see Null).
/// </summary>
public struct NTS_NpcSkillSyncInfo
{
    public Int32 NTIdentityIDNpc;
    public byte  Type;
    public Int32 Value;

    /// <summary>
    /// No skill gained: the npc id is -1.
    /// </summary>
    public static NTS_NpcSkillSyncInfo Null()
    {
        return new NTS_NpcSkillSyncInfo { NTIdentityIDNpc = -1 };
    }
}
