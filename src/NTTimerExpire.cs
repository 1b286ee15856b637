using UnityEngine;

/// <summary>
/// Runs out MaxTime ms of game time after StartTimeStamp. It needs no Update: every answer is
/// worked out from the game clock, so all peers agree on it.
/// </summary>
public class NTTimerExpire
{
	public long StartTimeStamp;

	public long MaxTime;

	public NTTimerExpire()
	{
	}

	public NTTimerExpire(long maxTime)
	{
		this.MaxTime = maxTime;
	}

	public void ReInit(long startTimeStamp, long maxTime)
	{
		this.StartTimeStamp = startTimeStamp;
		this.MaxTime = maxTime;
	}

	/// <summary>
	/// Starts again at startTimeStamp with the same length.
	/// </summary>
	public void ReInitWithOldMax(long startTimeStamp)
	{
		this.StartTimeStamp = startTimeStamp;
	}

	public SaveNTTimerExpire Save()
	{
		return new SaveNTTimerExpire
		{
			StartTimeStamp = this.StartTimeStamp,
			MaxTime = this.MaxTime
		};
	}

	public void Load(SaveNTTimerExpire save)
	{
		this.StartTimeStamp = save.StartTimeStamp;
		this.MaxTime = save.MaxTime;
	}

	public bool IsFinished()
	{
		return NTTimeManager.NTTimeGame >= this.StartTimeStamp + this.MaxTime;
	}

	/// <summary>
	/// Share of the time run, 0 to 1; a timer without length counts as done.
	/// </summary>
	public float GetValue01()
	{
		if (this.MaxTime <= 0L)
		{
			return 1f;
		}
		return Mathf.Clamp01((float)(NTTimeManager.NTTimeGame - this.StartTimeStamp) / (float)this.MaxTime);
	}

	/// <summary>
	/// Seconds left, never negative.
	/// </summary>
	public float GetTimeLeftFloat()
	{
		long left = this.StartTimeStamp + this.MaxTime - NTTimeManager.NTTimeGame;
		return left > 0L ? (float)left / 1000f : 0f;
	}
}
