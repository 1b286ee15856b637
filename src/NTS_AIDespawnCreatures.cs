/*
 * Holds a timestamp, a byte despawn type and the identity IDs of the NPCs affected.
 */
using System;

public struct NTS_AIDespawnCreatures
{
	public Int64 TimeStamp;

	public byte Type; // (byte)AIController.DESPAWNTYPE
	public int[] NTIdentityIDsNpc;
}
