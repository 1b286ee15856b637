/*
 * Holds a timestamp, a component identity ID and a skill sync record for the finished job.
 */
using System;

public struct NTS_BuildComponentCraftFinishCraftJob
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
