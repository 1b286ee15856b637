/*
 * Holds a component identity ID, a timestamp and an active flag.
 */
using System;

public struct NTS_BuildComponentArtilleryChangeOrientation
{
	public int NTIdentityIDBuildComponent;
	public Int64 TimeStamp;
	public bool IsActive;
}
