/*
 * Holds a timestamp, a component identity ID, a boolean value and a float time.
 */
using System;

public struct NTS_BuildComponentBCMSetOverPowered
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public bool Value;
	public float Time;
}
