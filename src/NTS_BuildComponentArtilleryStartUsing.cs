/*
 * Holds only a component identity ID and a timestamp.
 */
using System;

public struct NTS_BuildComponentArtilleryStartUsing
{
	public int NTIdentityIDBuildComponent;
	public Int64 TimeStamp;
}
