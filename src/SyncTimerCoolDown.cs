using UnityEngine;

/// <summary>
/// A cool down in seconds for things each machine does on its own (UI, blinking, retries,
/// network waits). Update follows the game's pace, UpdateAsync the real clock.
/// </summary>
public class SyncTimerCoolDown
{
	public float MaxTime;

	public float CurrentTime;

	public SyncTimerCoolDown(float maxTime)
	{
		this.MaxTime = maxTime;
	}

	/// <summary>
	/// Moves on only while the game runs. With isSpeedModified it runs at game speed (faster in
	/// fast mode), otherwise at real speed.
	/// </summary>
	public void Update(bool isSpeedModified)
	{
		float speed = NTTimeManager.SPEED_MODIFIER;
		if (speed <= 0f)
		{
			return;
		}
		this.CurrentTime += Time.deltaTime * (isSpeedModified ? speed : 1f);
	}

	/// <summary>
	/// Moves on by the real time of the frame, whatever the game does.
	/// </summary>
	public void UpdateAsync()
	{
		this.CurrentTime += Time.deltaTime;
	}

	public bool Check()
	{
		return this.CurrentTime >= this.MaxTime;
	}

	/// <summary>
	/// Starts the next round and keeps the overshoot.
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

	public void SetMin()
	{
		this.CurrentTime = 0f;
	}

	public void SetMax()
	{
		this.CurrentTime = this.MaxTime;
	}

	/// <summary>
	/// Puts the timer at this share of its length, 0 to 1.
	/// </summary>
	public void SetTimeFactor(float factor)
	{
		this.CurrentTime = this.MaxTime * Mathf.Clamp01(factor);
	}

	/// <summary>
	/// Share of the time run, 0 to 1; a timer without length counts as done.
	/// </summary>
	public float GetValue01()
	{
		if (this.MaxTime <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01(this.CurrentTime / this.MaxTime);
	}

	/// <summary>
	/// Seconds left, never negative.
	/// </summary>
	public float GetTimeLeft()
	{
		return Mathf.Max(0f, this.MaxTime - this.CurrentTime);
	}
}
