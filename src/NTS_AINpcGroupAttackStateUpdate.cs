/*
 * Holds a timestamp, a controller ID and an attack state cast to a byte.
 */
using System;

public struct NTS_AINpcGroupAttackStateUpdate
{
	public Int64 TimeStamp;

	public int AIConrollerID;
	public byte AttackState; // (byte)AIController.ATTACKTYPE
}
