/*
 * Holds a byte slot type, an identity ID, an item unit and a byte slot index, which limits the
 * index to 0 to 255.
 */
using System;

public struct NTS_BuildComponentBCIBAddItem
{
	public byte Type; // AIBuildComponentBCIB.ITEMSLOTTYPEID
	public int NTIdentityID;
	public NTS_ItemUnitResource NTS_ItemUnit;
	public byte SlotIndex;
}
