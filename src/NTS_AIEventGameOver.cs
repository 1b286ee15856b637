/*
 * Holds an event ID, a timestamp, a byte game-over type and the owner ID.
 */
using System;

public struct NTS_AIEventGameOver
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // AIEventsController.GAMEOVEREVENTTYPE_ID
	public int OwnerID;
}
