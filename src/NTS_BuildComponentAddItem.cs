/*
 * Holds a timestamp, component identity, a special flag and the item slot to add.
 */
using System;

public struct NTS_BuildComponentAddItem
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public bool IsSpecial;
	public NTS_BuildComponentItemSlot NTS_BuildComponentItemSlot;
}
