/*
 * Holds a timestamp, seed, new owner, assigner identity, the affected NPC identity IDs and a byte
 * reassign type.
 */
using System;

public struct NTS_AIReAssignNpcsOwner
{
	public Int64 TimeStamp;

	public int Seed;
	public int NewOwnerID;
	public int NTIdentityIDAssigner;
	public int[] NTIdentityIDsNpc;
	public byte Type; // AIController.RASIGNTYPEID
}
