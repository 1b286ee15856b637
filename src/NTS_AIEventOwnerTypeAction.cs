/*
 * Pairs an event ID with a byte owner type cast from an enum.
 */
using System;

public struct NTS_AIEventOwnerTypeAction
{
	public int EventID;
	public byte Type; // AIPlayer.EVENTOWNERTYPEID
}
