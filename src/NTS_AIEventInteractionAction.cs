/*
 * Holds a timestamp, owner and event IDs, byte interaction and action types, an action value, two
 * flags and a skill sync record. The action IDs are four separate fields, so at most four can be
 * carried.
 */
using System;

public struct NTS_AIEventInteractionAction
{
	public Int64 TimeStamp;
	public int OwnerID;

	public int EventID;
	public byte Type; // AIEventInteraction.INTERACTIONTYPE_ID
	public byte ActionType; // AIEventInteractionAction.ACTIONTYPEID
	public int ActionValue;
	public bool NotChangeWFSV;
	public bool IsInvalid;
	public int ActionID0;
	public int ActionID1;
	public int ActionID2;
	public int ActionID3;
	public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
