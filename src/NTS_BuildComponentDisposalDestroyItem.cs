/*
 * Holds a timestamp, a component identity ID and the index of the item.
 */
using System;

public struct NTS_BuildComponentDisposalDestroyItem
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int Index;
}
