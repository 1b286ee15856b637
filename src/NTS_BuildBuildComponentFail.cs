/*
 * Holds a timestamp, the prior identity IDs and a skill sync record, with no new identities.
 */
using System;

public struct NTS_BuildBuildComponentFail
{
	public Int64 TimeStamp;

	public int[] NTIdentidyIDsPre;

	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
