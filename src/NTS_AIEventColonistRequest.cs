/*
 * Holds event and event item IDs, a timestamp, a byte type, a controller ID and an owner ID.
 */
using System;

public struct NTS_AIEventColonistRequest
{
	public int EventID;
	public int EventItemID;
	public Int64 TimeStamp;

	public byte Type; // ColonistEventTypeID
	public int AIControllerID;
	public int OwnerID;
}
