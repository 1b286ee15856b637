/*
 * Holds an event ID, a timestamp, state and demo state as ints, an owner ID and an audio-start
 * flag.
 */
using System;

public struct NTS_AIEventEndEvent
{
	public int EventID;
	public Int64 TimeStamp;

	public int State; // AIEventEndEvent.STATETYPE
	public int DemoState; // AIEventEndEvent.DEMOSTATETYPE
	public int OwnerID;
	public bool IsIgnoreAudioStart;
}
