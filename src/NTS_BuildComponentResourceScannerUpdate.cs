/*
 * Two timestamped structs for one scanner component: one sets a speed index and the other gives a
 * radius.
 */
using System;

public struct NTS_BuildComponentResourceScannerSetStateUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int SpeedIndex;
}

public struct NTS_BuildComponentResourceScannerUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int Radius;
}
