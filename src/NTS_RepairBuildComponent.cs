/*
 * Value struct with a timestamp, an identity and one NTS_NpcSkillSyncInfo value.
 */
using UnityEngine;
using System;

public struct NTS_RepairBuildComponent
{
    public Int64 TimeStamp;
    public Int32 NTIdentidyID;
    public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
