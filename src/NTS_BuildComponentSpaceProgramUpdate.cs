/*
 * Holds a timestamp, a component ID, a state stored as an int and a skill sync record.
 */
using System;

public struct NTS_BuildComponentSpaceProgramUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int State; // AIBuildComponentSpaceProgram.STATES
	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
