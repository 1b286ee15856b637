/*
 * Holds a timestamp, a component identity ID, a blocked flag and a float time.
 */
using System;

public struct NTS_BuildComponentEntertainmentSetBlocked
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public bool IsBlocked;
	public float Time;
}
