/*
 * Holds event and item IDs, a timestamp, a byte type, owner IDs, NPC identity IDs and a float
 * time.
 */
using System;

public struct NTS_AIEventRelationShip
{
	public int EventID;
	public int ItemEventID;
	public Int64 TimeStamp;

	public byte Type; // (byte)REASONID_RELATIONSHIPERVENTTYPE
	public int[] OwnerIDs;
	public int[] NTIdentityIDsNpc;
	public float Time;
}
