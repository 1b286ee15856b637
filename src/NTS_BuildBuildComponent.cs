/*
 * Holds a timestamp, prior identity IDs, new identity records, a skill sync record, power system
 * state changes and move info.
 */
using System;

public struct NTS_BuildBuildComponent
{
	public Int64 TimeStamp;

	public int[] NTIdentidyIDsPre;

	public NTS_NTIdentity[] NTS_NTIdentities;
	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
	public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
	public NTS_MoveBuildComponentInfo NTS_MoveBuildComponentInfo;
}
