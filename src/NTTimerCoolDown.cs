using UnityEngine;

/// <summary>
/// A cool down on game time: Update adds the game time of the frame, and the checks tell when
/// MaxTime ms have run. Stops with the game and runs faster in fast mode, the same on every peer.
/// </summary>
public class NTTimerCoolDown
{
	public long MaxTime;

	public long CurrentTime;

	public NTTimerCoolDown(long maxTime)
	{
		this.MaxTime = maxTime;
	}

	/// <summary>
	/// Starts over with a new length.
	/// </summary>
	public void ReInit(long maxTime)
	{
		this.MaxTime = maxTime;
		this.CurrentTime = 0L;
	}

	/// <summary>
	/// Started at timeStampStart; by timeStampNow the time in between has already run, e.g. start 1000
	/// and now 4000 leave 3000 ms done.
	/// </summary>
	public void ReInit(long timeStampStart, long timeStampNow, long maxTime)
	{
		this.MaxTime = maxTime;
		this.CurrentTime = timeStampNow - timeStampStart;
	}

	/// <summary>
	/// Started at timeStampStart with a new length; without timeStampNow the current game time counts
	/// as now.
	/// </summary>
	public void ReInit(long timeStampStart, long maxTime, long? timeStampNow)
	{
		this.ReInit(timeStampStart, timeStampNow ?? NTTimeManager.NTTimeGame, maxTime);
	}

	public SaveNTTimerCoolDown Save()
	{
		return new SaveNTTimerCoolDown
		{
			MaxTime = this.MaxTime,
			CurrentTime = this.CurrentTime
		};
	}

	public void Load(SaveNTTimerCoolDown save)
	{
		this.MaxTime = save.MaxTime;
		this.CurrentTime = save.CurrentTime;
	}

	public void Update()
	{
		this.CurrentTime += NTTimeManager.DELTAL;
	}

	public bool Check()
	{
		return this.CurrentTime >= this.MaxTime;
	}

	/// <summary>
	/// Starts the next round and keeps the overshoot, e.g. 1200 against 500 leaves 700.
	/// </summary>
	public bool CheckWithReset()
	{
		if (this.CurrentTime >= this.MaxTime)
		{
			this.CurrentTime -= this.MaxTime;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts the next round from zero, dropping the overshoot.
	/// </summary>
	public bool CheckWithResetNoOverFlow()
	{
		if (this.CurrentTime >= this.MaxTime)
		{
			this.CurrentTime = 0L;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stays at the end once reached, so it keeps answering true.
	/// </summary>
	public bool CheckWithMaxSet()
	{
		if (this.CurrentTime >= this.MaxTime)
		{
			this.CurrentTime = this.MaxTime;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Strictly past the end; a timer held at exactly its max is checked but not finished.
	/// </summary>
	public bool IsFinished()
	{
		return this.CurrentTime > this.MaxTime;
	}

	public void SetMin()
	{
		this.CurrentTime = 0L;
	}

	public void SetMax()
	{
		this.CurrentTime = this.MaxTime;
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
		return Mathf.Clamp01((float)this.CurrentTime / (float)this.MaxTime);
	}

	/// <summary>
	/// Like GetValue01, but the first startOffset ms count as 0: with a max of 1400 and an offset of
	/// 400, 0 to 400 gives 0 and 900 gives 0.5.
	/// </summary>
	public float GetValue01WithStartMap(long startOffset)
	{
		long length = this.MaxTime - startOffset;
		if (length <= 0L)
		{
			return this.CurrentTime >= this.MaxTime ? 1f : 0f;
		}
		return Mathf.Clamp01((float)(this.CurrentTime - startOffset) / (float)length);
	}

	/// <summary>
	/// Ms left, never negative.
	/// </summary>
	public long GetTimeLeft()
	{
		return this.CurrentTime < this.MaxTime ? this.MaxTime - this.CurrentTime : 0L;
	}

	/// <summary>
	/// Seconds left, e.g. 2500 ms gives 2.5.
	/// </summary>
	public float GetTimeLeftFloat()
	{
		return (float)this.GetTimeLeft() / 1000f;
	}
}
