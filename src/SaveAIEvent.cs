using System;
using System.Collections.Generic;

/// <summary>
/// Saved state every AI event shares. AIEvent.SaveBase fills it and AIEvent.LoadBase reads it
/// back; the event saves derive from it. OwnerStates holds the state of the owner at the same
/// index in OwnerIDs.
/// </summary>
[Serializable]
public class SaveAIEvent
{
	public int EventID;
	/// <summary>
	/// -1 for none.
	/// </summary>
	public int ItemAIEventID;
	public long TimeStampStart;
	public long TimerStartTimeStamp;
	public long TimerMaxTime;
	public bool IsDestroyed;
	public List<int> OwnerIDs = new List<int>();
	public List<byte> OwnerStates = new List<byte>();
}
