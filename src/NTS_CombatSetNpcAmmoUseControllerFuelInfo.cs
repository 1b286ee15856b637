/*
 * Holds a timestamp, an NPC identity, an active flag and a current value.
 */
using System;

public struct NTS_CombatSetNpcAmmoUseControllerFuelInfo
{
	public Int64 TimeStamp;

	public int NTIdentityNpc;
	public bool IsActive;
	public float CurrentValue;
}
