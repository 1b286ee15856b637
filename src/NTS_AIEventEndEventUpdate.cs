/*
 * Has every field of the demo end-event update, plus reset-defend, launch and completed flags; the
 * state is still stored as an int.
 */
using System;

public struct NTS_AIEventEndEventUpdate
{
	public Int64 TimeStamp;

	public int IsInvalid;
	public int AIPlayerIDRequest;
	public bool IsStartTestPhase;
	public bool IsFinishTestPhase;
	public bool IsResetDefendEvent;
	public bool IsLaunch;
	public bool IsCompleted;

	public int State; // AIEventEndEvent.STATETYPE
}
