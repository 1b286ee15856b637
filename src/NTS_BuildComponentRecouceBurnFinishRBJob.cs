/*
 * Holds a timestamp, a component identity ID and a skill sync record.
 */
using System;

public struct NTS_BuildComponentRecouceBurnFinishRBJob
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
