/*
 * Holds event and controller IDs, a timestamp, a byte type, a single owner ID and the
 * AttackCreatures ID array.
 */
using System;

public struct NTS_AIEventAnimalNestAttack
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // ANIMALEVENTTYPEID
	public int AIControllerID;
	public int OwnerID;
	public int[] AttackCreatures;
}
