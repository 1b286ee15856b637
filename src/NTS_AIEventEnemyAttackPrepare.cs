/*
 * Holds the enemy attack event's IDs, timestamp, byte type and owner IDs, with a float time in
 * place of its direct and instant fields.
 */
using System;

public struct NTS_AIEventEnemyAttackPrepare
{
	public int EventID;
	public int ItemEventID;
	public Int64 TimeStamp;

	public byte Type; // ENEMYATTACKEVENTTYPE
	public int AIControllerID;
	public int[] OwnerIDs;

	public float Time;
}
