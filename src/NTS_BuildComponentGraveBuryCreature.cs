/*
 * Holds only a timestamp and the grave component's identity ID.
 */
using System;

public struct NTS_BuildComponentGraveBuryCreature
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
}
