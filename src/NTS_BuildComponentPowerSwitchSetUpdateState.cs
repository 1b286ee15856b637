/*
 * Holds a timestamp, a component ID, an int state, a time schedule array and power state changes.
 */
using System;

public struct NTS_BuildComponentPowerSwitchSetUpdateState
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int State;
	public int[] TimeSchedule;
	public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
}
