/*
 * Holds a timestamp, a component identity ID and the new bed type as a byte.
 */
using System;

public struct NTS_BuildComponentBedChangeType
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public byte Type; // (byte)AIBuildComponentBed.TYPEID
}
