/*
 * Holds a timestamp, NPC and component identity IDs, a slot index, and link and finished flags.
 */
using System;

public struct NTS_BuildComponentEntertainmentLinkNpc
{
	public Int64 TimeStamp;

	public int NTidentityIDNpc;
	public int NTIdentityIDBuildComponent;
	public int SlotIndex;
	public bool IsLink;
	public bool IsFinished;
}
