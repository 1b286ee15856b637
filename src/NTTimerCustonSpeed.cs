/*
 * Counts elapsed time by adding NTTimeManager.DELTAL on each Update, scaled by SpeedFactorFast
 * except in the PAUSED and PLAY speed modes. Its checks, fractions and time-left values all
 * compare CurrentTime with MaxTime, and Save and Load copy all three fields.
 */
using UnityEngine;
public class NTTimerCustonSpeed
{
	[SerializeField]
	public long MaxTime;

	public long CurrentTime;

	public float SpeedFactorFast;

	public NTTimerCustonSpeed(long maxTime, float speedFactorFast)
	{
		this.MaxTime = maxTime;
		this.SpeedFactorFast = speedFactorFast;
	}

	public void Init(long maxTime)
	{
		this.MaxTime = maxTime;
	}

	public void ReInit(long startTime, long currentTime, long maxTime)
	{
		this.MaxTime = maxTime;
		// Elapsed time is derived from two stamps: start 1000 and current 1600 give 600.
		this.CurrentTime = currentTime - startTime;
	}

	public void ReInit(long currentTime, long maxTime)
	{
		this.MaxTime = maxTime;
		this.CurrentTime = currentTime;
	}

	public void ReInit(long maxTime)
	{
		this.MaxTime = maxTime;
		this.CurrentTime = 0L;
	}

	public SaveNTTimerCustonSpeed Save()
	{
		return new SaveNTTimerCustonSpeed
		{
			MaxTime = this.MaxTime,
			CurrentTime = this.CurrentTime,
			SpeedFactorFast = this.SpeedFactorFast
		};
	}

	public void Load(SaveNTTimerCustonSpeed save)
	{
		this.MaxTime = save.MaxTime;
		this.CurrentTime = save.CurrentTime;
		this.SpeedFactorFast = save.SpeedFactorFast;
	}

	public void Update()
	{
		if (NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.PAUSED || NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.PLAY)
		{
			this.CurrentTime += NTTimeManager.DELTAL;
		}
		else
		{
			// Faster speed modes scale the delta and truncate the result. For example, DELTAL 20
			// with factor 2.5 adds 50, and with factor 0.33 it adds 6.
			this.CurrentTime += (long)((float)NTTimeManager.DELTAL * this.SpeedFactorFast);
		}
	}

	public bool Check()
	{
		return this.CurrentTime >= this.MaxTime;
	}

	public bool CheckWithReset()
	{
		if (this.CurrentTime >= this.MaxTime)
		{
			// The overshoot is kept, so 1200 against a maximum of 1000 returns true and leaves
			// 200.
			this.CurrentTime -= this.MaxTime;
			return true;
		}
		return false;
	}

	public bool CheckWithMaxSet()
	{
		if (this.CurrentTime >= this.MaxTime)
		{
			this.CurrentTime = this.MaxTime;
			return true;
		}
		return false;
	}

	public bool IsFinished()
	{
		// This is strictly greater-than, so exactly at MaxTime, Check is true while IsFinished is
		// false.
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

	public float GetValue01()
	{
		// For example, 250 of 1000 gives 0.25 and anything past the maximum gives 1. A zero
		// MaxTime with zero CurrentTime divides 0 by 0 and yields NaN.
		return (this.CurrentTime <= this.MaxTime) ? ((float)this.CurrentTime / (float)this.MaxTime) : 1f;
	}

	public long GetTimeLeft()
	{
		// For example, 750 of 1000 leaves 250, and at or past the maximum it returns 0.
		return (this.CurrentTime < this.MaxTime) ? (-(this.CurrentTime - this.MaxTime)) : 0L;
	}

	public float GetTimeLeftFloat()
	{
		// Divides by 1000, so 250 becomes 0.25.
		return (float)this.GetTimeLeft() / 1000f;
	}
}
