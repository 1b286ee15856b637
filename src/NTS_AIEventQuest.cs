/*
 * Holds event and item IDs, a timestamp, a byte quest type, owner IDs, quest controller and
 * controller IDs, and identity IDs.
 */
using System;

public struct NTS_AIEventQuest
{
	public int EventID;
	public int ItemEventID;
	public Int64 TimeStamp;

	public byte Type; // AIQuestManager.QUESTEVENTTYPE
	public int[] OwnerIDs;
	public int AIQuestControllerID;
	public int AIControllerID;

	public int[] NTIdentityIDs;
}
