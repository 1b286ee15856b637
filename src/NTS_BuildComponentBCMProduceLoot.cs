/*
 * Holds a timestamp, a component identity ID and the slot index to produce from.
 */
using System;

public struct NTS_BuildComponentBCMProduceLoot
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int SlotIndex;
}
