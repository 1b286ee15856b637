/*
 * Holds a timestamp, the requesting player, remove and called flags, a byte message type with an
 * ID and key, selected slots, time steps, the count of NPCs on call and an int invalid flag.
 */
using System;

public struct NTS_AIRadioMessageUpdate
{
	public Int64 TimeStamp;

	public int AIPlayerIDRequest;
	public bool IsRemove;
	public bool IsSetCalled;

	public byte Type; // (byte)AIBuildComponentRadio.MESSAGETYPEID
	public int ID;
	public string Key;
	public int[] SlotsSelected;
	public int TimeSteps;
	public int NpcsCountOnCall;

	public int IsInvalid;
}
