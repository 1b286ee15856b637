/*
 * Holds a timestamp, owner and event IDs, a byte reason, a log-message AI player and a revenge
 * flag.
 */
using System;

public struct NTS_AIEventRemove
{
	public Int64 TimeStamp;

	public int OwnerID;
	public int EventID;
	public byte ReasonID; // REASONID
	public int AIPlayerIDLogMsg;
	public bool IsLogMsgRevenge;
}
