/*
 * Holds a timestamp, component and NPC identity IDs, a slot index and a byte auto-assign type.
 */
using System;

public struct NTS_BuildComponentLinkNpc
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int NTIdentityIDNpc;
	public int SlotIndex;
	public byte AutoAssignType; // AIController.AUTOASSIGNTYPEID
}
