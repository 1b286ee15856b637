/*
 * Holds a timestamp, a component ID, an array of on flags and power state changes.
 */
using System;

public struct NTS_BuildComponentSetPowerOnOff
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public bool[] IsOn;
	public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
}
