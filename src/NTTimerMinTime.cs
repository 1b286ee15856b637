/// <summary>
/// The least time something (an AI event) lasts: it may end once MaxTime ms of game time have run
/// since StartTimeStamp. Worked out from the game clock, so it needs no Update.
/// </summary>
public class NTTimerMinTime
{
	public long StartTimeStamp;

	public long MaxTime;

	public void ReInit(long startTimeStamp, long maxTime)
	{
		this.StartTimeStamp = startTimeStamp;
		this.MaxTime = maxTime;
	}

	public bool IsFinished()
	{
		return this.GetTimeLeftAtTimeStamp(NTTimeManager.NTTimeGame) == 0L;
	}

	/// <summary>
	/// Ms still to run at the given game time, never negative.
	/// </summary>
	public long GetTimeLeftAtTimeStamp(long timeStamp)
	{
		long left = this.StartTimeStamp + this.MaxTime - timeStamp;
		return left > 0L ? left : 0L;
	}

	/// <summary>
	/// Seconds still to run now.
	/// </summary>
	public float GetTimeLeftFloat()
	{
		return (float)this.GetTimeLeftAtTimeStamp(NTTimeManager.NTTimeGame) / 1000f;
	}
}
