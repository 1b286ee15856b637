/*
 * Holds event and item IDs, a timestamp, a byte type, an owner ID, two identity ID arrays A and B,
 * and a float time.
 */
using System;

public struct NTS_AIEventNpcPlayerGroup
{
	public int EventID;
	public int EventItemID;
	public Int64 TimeStamp;

	public byte Type; // (byte)NPCGROUPEVENTTYPE
	public int OwnerID;
	public int[] NTIdentityIDsA;
	public int[] NTIdentityIDsB;
	public float Time;
}
