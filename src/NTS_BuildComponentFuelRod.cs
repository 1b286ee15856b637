/*
 * Holds a timestamp, a component ID, a slot index, an item unit resource and a clear flag.
 */
using System;

public struct NTS_BuildComponentFuelRod
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int Index;
	public NTS_ItemUnitResource NTS_ItemUnitResource;
	public bool IsClear;
}
