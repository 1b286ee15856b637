/*
 * Value struct with a timestamp, an Int32 identity array and one NTS_NpcSkillSyncInfo; a
 * default-constructed value leaves the array null, not empty.
 */
using System;
using UnityEngine;

public struct NTS_DestroyByNTIdentidyIDWithNpcSkill
{
    public Int64 TimeStamp;
    public Int32[] NTIdentidyIDs;
    public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
