/*
 * Matches the animal attack event, except it adds an event item ID and a target AI player and
 * drops the plant cap.
 */
using System;

public struct NTS_AIEventAnimalDefend
{
	public int EventID;
	public int EventItemID;
	public Int64 TimeStamp;

	public byte Type; // ANIMALEVENTTYPEID
	public int AIControllerID;
	public int AIPlayerIDTarget;
	public int[] OwnerIDs;
	public int NTIdentityReferencedObject;
}
