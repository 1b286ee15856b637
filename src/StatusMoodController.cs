using UnityEngine;

/// <summary>
/// Mood of a creature: CurrentValue between MIN_VALUE and MAX_VALUE, the sum of the mood
/// influences the mood system sets on it. Under the break-down mark the creature may have a mental
/// break-down; NTTimerExpireBreakDown times a running break-down and NTTimerCDWait the pause before
/// the next one may start.
/// </summary>
public class StatusMoodController
{
	public const float MIN_VALUE = -100f;

	public const float MAX_VALUE = 100f;

	/// <summary>
	/// Under this mood a break-down may start.
	/// </summary>
	public const float BREAKDOWN_VALUE = -50f;

	/// <summary>
	/// A break-down lasts at most six in-game hours and the next one waits a day (one in-game hour
	/// is 60 000 ms).
	/// </summary>
	public const long TIME_BREAKDOWN = 360000L;

	public const long TIME_WAIT = 1440000L;

	public float CurrentValue;

	public NTTimerExpire NTTimerExpireBreakDown = new NTTimerExpire(StatusMoodController.TIME_BREAKDOWN);

	public NTTimerCoolDown NTTimerCDWait = new NTTimerCoolDown(StatusMoodController.TIME_WAIT);

	public StatusMoodController()
	{
		// The first break-down does not wait.
		this.NTTimerCDWait.SetMax();
	}

	public void SetValue(float value)
	{
		this.CurrentValue = Mathf.Clamp(value, StatusMoodController.MIN_VALUE, StatusMoodController.MAX_VALUE);
	}

	/// <summary>
	/// Mood as 0 (worst) to 1 (best).
	/// </summary>
	public float GetValue01()
	{
		return Mathf.InverseLerp(StatusMoodController.MIN_VALUE, StatusMoodController.MAX_VALUE, this.CurrentValue);
	}

	/// <summary>
	/// Whether the mood is low enough for a break-down and the pause after the last one is over.
	/// </summary>
	public bool IsBreakDownPossible()
	{
		return this.CurrentValue < StatusMoodController.BREAKDOWN_VALUE && this.NTTimerCDWait.Check();
	}

	public void StartBreakDown(long timeStamp)
	{
		this.NTTimerExpireBreakDown.ReInit(timeStamp, StatusMoodController.TIME_BREAKDOWN);
		this.NTTimerCDWait.ReInit(StatusMoodController.TIME_WAIT);
	}

	public void UpdateMood()
	{
		this.NTTimerCDWait.Update();
	}
}
