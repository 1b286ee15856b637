/*
 * Holds an event ID, timestamp, byte type, controller ID and an array of defending creature IDs.
 */
using System;

public struct NTS_AIEventAnimalNestDefend
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // ANIMALEVENTTYPEID
	public int AIControllerID;
	public int[] DefendCreatures;
}
