/*
 * Holds an event ID, timestamp, byte type, one NPC identity, an owner ID, a float time and
 * referenced IDs.
 */
using System;

public struct NTS_AIEventColonistBreakDown
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // ColonistEventTypeID
	public int NTIdentityIDNpc;
	public int OwnerID;
	public float Time;

	public int[] ReferencedIDs;
}
