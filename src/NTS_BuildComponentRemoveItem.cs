/*
 * Has the same fields as the add-item struct: a timestamp, component ID, special flag and item
 * slot.
 */
using System;

public struct NTS_BuildComponentRemoveItem
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;	
	public bool IsSpecial;
	public NTS_BuildComponentItemSlot NTS_BuildComponentItemSlot;
}
