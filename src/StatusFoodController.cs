using UnityEngine;

/// <summary>
/// How fed a creature is: AchievedValue runs from 0 (starving) to FinalValue (full). It drops with
/// game time and rises by what the creature eats. Under GetUnderFoodValue01 the creature is hungry;
/// far under it, it ignores forbidden zones to find food.
/// </summary>
public class StatusFoodController
{
	public const float FINAL_VALUE_DEFAULT = 100f;

	/// <summary>
	/// A full creature is empty again after one in-game day (1 440 000 ms of game time).
	/// </summary>
	public const float DECREASE_PER_MS = StatusFoodController.FINAL_VALUE_DEFAULT / 1440000f;

	/// <summary>
	/// Under 30 % the creature is hungry; under 10 % it ignores forbidden zones.
	/// </summary>
	public const float UNDER_FOOD_VALUE01 = 0.3f;

	public const float IGNORE_FORBID_VALUE01 = 0.1f;

	public float AchievedValue = StatusFoodController.FINAL_VALUE_DEFAULT;

	public float FinalValue = StatusFoodController.FINAL_VALUE_DEFAULT;

	public StatusFoodController()
	{
	}

	/// <summary>
	/// Lowers the value by the game time that passed.
	/// </summary>
	public void UpdateFood(long deltaMs)
	{
		this.AchievedValue = Mathf.Clamp(this.AchievedValue - (float)deltaMs * StatusFoodController.DECREASE_PER_MS, 0f, this.FinalValue);
	}

	/// <summary>
	/// Takes the value another machine computed (a food sync).
	/// </summary>
	public void SetValue(float value)
	{
		this.AchievedValue = Mathf.Clamp(value, 0f, this.FinalValue);
	}

	public void AddFood(float value)
	{
		this.AchievedValue = Mathf.Clamp(this.AchievedValue + value, 0f, this.FinalValue);
	}

	/// <summary>
	/// How fed the creature is, 0 (starving) to 1 (full).
	/// </summary>
	public float GetRightMappedValue01()
	{
		if (this.FinalValue <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01(this.AchievedValue / this.FinalValue);
	}

	/// <summary>
	/// The mark under which the creature is hungry, on the same 0..1 scale.
	/// </summary>
	public float GetUnderFoodValue01()
	{
		return StatusFoodController.UNDER_FOOD_VALUE01;
	}

	public bool IsHungry()
	{
		return this.GetRightMappedValue01() < this.GetUnderFoodValue01();
	}

	/// <summary>
	/// So hungry that forbidden zones no longer stop the search for food.
	/// </summary>
	public bool IsHungryIgnoreForbid()
	{
		return this.GetRightMappedValue01() < StatusFoodController.IGNORE_FORBID_VALUE01;
	}

	/// <summary>
	/// An immobilized creature cannot feed itself; it needs feeding once it is hungry.
	/// </summary>
	public bool IsHungryImmobilized()
	{
		return this.IsHungry();
	}
}
