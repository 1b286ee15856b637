/*
 * Holds event and item event IDs, a timestamp, a byte type, a controller ID, owner IDs, a direct
 * flag and an int array named IsOpenInstantPlayers.
 */
using System;

public struct NTS_AIEventEnemyAttack
{
	public int EventID;
	public int ItemEventID;
	public Int64 TimeStamp;

	public byte Type; // ENEMYATTACKEVENTTYPE
	public int AIControllerID;
	public int[] OwnerIDs;
	public bool IsDirect;
	public int[] IsOpenInstantPlayers;
}
