/*
 * Holds event and item event IDs, a timestamp, a byte type, a controller ID and one owner ID.
 */
using System;

public struct NTS_AIEventAnimalNestAttackFinal
{
	public int EventID;
	public int ItemEventID;
	public Int64 TimeStamp;

	public byte Type; // ANIMALEVENTTYPEID
	public int AIControllerID;
	public int OwnerID;
}
