using System;

/// <summary>
/// Saved state of an NTTimerCount.
/// </summary>
[Serializable]
public class SaveNTTimerCount
{
	public long StartTimeStamp;
	public long Offset;
}
