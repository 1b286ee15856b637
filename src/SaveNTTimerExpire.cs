using System;

/// <summary>
/// Saved state of an NTTimerExpire. The stamps are game times, which the save keeps too.
/// </summary>
[Serializable]
public class SaveNTTimerExpire
{
	public long StartTimeStamp;
	public long MaxTime;
}
