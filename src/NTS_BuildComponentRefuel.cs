/*
 * Holds a timestamp, a component ID, a float value, an index and power state changes.
 */
using System;

public struct NTS_BuildComponentRefuel
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public float Value;
	public int Index;
	public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
}
