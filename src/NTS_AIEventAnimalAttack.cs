/*
 * Holds an event ID, timestamp, byte type, controller ID, owner IDs, a referenced object identity
 * and a cap on plants destroyed.
 */
using System;

public struct NTS_AIEventAnimalAttack
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // ANIMALEVENTTYPEID
	public int AIControllerID;
	public int[] OwnerIDs;
	public int NTIdentityReferencedObject;
	public int MaxPlantsToDestroy;
}
