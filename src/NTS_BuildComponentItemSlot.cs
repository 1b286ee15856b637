/*
 * Pairs a slot index with the item unit resource in that slot.
 */
using System;

public partial struct NTS_BuildComponentItemSlot
{
	public int Index;
	public NTS_ItemUnitResource NTS_ItemUnit;
}
