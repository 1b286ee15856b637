/*
 * Holds an event ID, timestamp, byte type, controller ID, owner IDs and a float time.
 */
using System;

public struct NTS_AIEventAnimalNest
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // ANIMALEVENTTYPEID
	public int AIControllerID;
	public int[] OwnerIDs;
	public float Time;
}
