/*
 * Holds a timestamp, an int invalid flag, the requesting AI player, two test-phase flags and a
 * state stored as an int.
 */
using System;

public struct NTS_AIEventDemoEndEventUpdate
{
	public Int64 TimeStamp;

	public int IsInvalid;
	public int AIPlayerIDRequest;
	public bool IsStartTestPhase;
	public bool IsFinishTestPhase;

	public int State; // AIEventEndEvent.STATETYPE
}
