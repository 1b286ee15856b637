/// <summary>
/// Counts game time from a start stamp, shifted by an offset (e.g. a shell fired before its message
/// arrived). Worked out from the game clock, so it needs no Update.
/// </summary>
public class NTTimerCount
{
	public long StartTimeStamp;

	public long Offset;

	public void ReInit(long startTimeStamp, long offset)
	{
		this.StartTimeStamp = startTimeStamp;
		this.Offset = offset;
	}

	public SaveNTTimerCount Save()
	{
		return new SaveNTTimerCount
		{
			StartTimeStamp = this.StartTimeStamp,
			Offset = this.Offset
		};
	}

	public void Load(SaveNTTimerCount save)
	{
		this.StartTimeStamp = save.StartTimeStamp;
		this.Offset = save.Offset;
	}

	/// <summary>
	/// Seconds counted so far, e.g. 2500 ms gives 2.5.
	/// </summary>
	public float GetTimeF()
	{
		return (float)(NTTimeManager.NTTimeGame - this.StartTimeStamp + this.Offset) / 1000f;
	}
}
