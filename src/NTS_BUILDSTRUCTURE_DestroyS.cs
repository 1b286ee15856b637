using System;
using UnityEngine;

/// <summary>
/// Destruction of structure components with the sound type to play and the skill gained by the npc.
/// </summary>
public struct NTS_BUILDSTRUCTURE_DestroyS
{
    public Int64 TimeStamp;
    public byte Type;
    public byte SoundType;
    public Int32 NTIdentiyIDInitCLIENT;
    public Int32[] NTIdentidyIDs;
    public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
    public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
