/*
 * Has the same fields, in the same order, as the animal attack event struct.
 */
using System;

public struct NTS_AIEventAnimalHerdAttack
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // ANIMALEVENTTYPEID
	public int AIControllerID;
	public int[] OwnerIDs;
	public int NTIdentityReferencedObject;
	public int MaxPlantsToDestroy;
}
