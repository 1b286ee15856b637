/*
 * Holds a timestamp, the creature and butcher identity IDs, and an NPC skill sync record.
 */
using System;

public struct NTS_AIDismantelAnimalStatic
{
	public Int64 TimeStamp;

	public int NTIdentityIDCreature;
	public int NTIdentityIDButcher;

	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
