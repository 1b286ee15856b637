using UnityEngine;

/// <summary>
/// How rested a creature is: AchievedValue runs from 0 (exhausted) to FinalValue (fully rested). It
/// drops while the creature is awake and rises while it sleeps. Under GetUnderSleepValue01 it wants
/// to sleep; sleeping, it wakes once it is over GetOverSleepValue01.
/// </summary>
public class StatusSleepController
{
	public const float FINAL_VALUE_DEFAULT = 100f;

	/// <summary>
	/// Awake, a rested creature is exhausted after 16 in-game hours; asleep, it is rested again
	/// after 8 (one in-game hour is 60 000 ms of game time).
	/// </summary>
	public const float DECREASE_PER_MS = StatusSleepController.FINAL_VALUE_DEFAULT / (16f * 60000f);

	public const float INCREASE_PER_MS = StatusSleepController.FINAL_VALUE_DEFAULT / (8f * 60000f);

	public const float UNDER_SLEEP_VALUE01 = 0.25f;

	public const float OVER_SLEEP_VALUE01 = 0.95f;

	public float AchievedValue = StatusSleepController.FINAL_VALUE_DEFAULT;

	public float FinalValue = StatusSleepController.FINAL_VALUE_DEFAULT;

	public StatusSleepController()
	{
	}

	/// <summary>
	/// Changes the value by the game time that passed, up while sleeping and down while awake.
	/// </summary>
	public void UpdateSleep(long deltaMs, bool isSleeping)
	{
		float change = isSleeping ? ((float)deltaMs * StatusSleepController.INCREASE_PER_MS) : (-(float)deltaMs * StatusSleepController.DECREASE_PER_MS);
		this.AchievedValue = Mathf.Clamp(this.AchievedValue + change, 0f, this.FinalValue);
	}

	/// <summary>
	/// How rested the creature is, 0 (exhausted) to 1 (rested).
	/// </summary>
	public float GetRightMappedValue01()
	{
		if (this.FinalValue <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01(this.AchievedValue / this.FinalValue);
	}

	public float GetUnderSleepValue01()
	{
		return StatusSleepController.UNDER_SLEEP_VALUE01;
	}

	public float GetOverSleepValue01()
	{
		return StatusSleepController.OVER_SLEEP_VALUE01;
	}

	public bool IsTired()
	{
		return this.GetRightMappedValue01() < this.GetUnderSleepValue01();
	}

	public bool IsRested()
	{
		return this.GetRightMappedValue01() >= this.GetOverSleepValue01();
	}
}
