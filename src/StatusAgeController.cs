using UnityEngine;

/// <summary>
/// Age of a creature in years: the age it had at a start time, growing with game time (one year per
/// in-game day, NTTimeManager), against the maximum age of its kind.
/// </summary>
public class StatusAgeController
{
	/// <summary>
	/// Age in years at TimeStampStart.
	/// </summary>
	public float AgeStart;

	public float MaxAge;

	public long TimeStampStart;

	public StatusAgeController()
	{
	}

	public void Init(float age, float maxAge, long timeStamp)
	{
		this.AgeStart = age;
		this.MaxAge = maxAge;
		this.TimeStampStart = timeStamp;
	}

	/// <summary>
	/// The current age; a time before now (such as the creature's start time) gives the age now,
	/// so the age shown never lags behind the game time.
	/// </summary>
	public float GetAge(long timeStamp)
	{
		return this.GetAgeAt((timeStamp > NTTimeManager.NTTimeGame) ? timeStamp : NTTimeManager.NTTimeGame);
	}

	/// <summary>
	/// Age in years at the given game time.
	/// </summary>
	public float GetAgeAt(long timeStamp)
	{
		float secondsElapsed = (float)(timeStamp - this.TimeStampStart) / 1000f;
		// One game second is one in-game minute; a year is ConvertYearToMinuteFloat(1) of them.
		float years = secondsElapsed / NTTimeManager.ConvertYearToMinuteFloat(1f);
		return Mathf.Max(0f, this.AgeStart + years);
	}

	/// <summary>
	/// Age at the given time as 0..1 of the maximum age; 1 when the kind has no maximum.
	/// </summary>
	public float GetValue01(long timeStamp)
	{
		if (this.MaxAge <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01(this.GetAgeAt(timeStamp) / this.MaxAge);
	}

	public bool IsOverMaxAge(long timeStamp)
	{
		return this.MaxAge > 0f && this.GetAgeAt(timeStamp) >= this.MaxAge;
	}
}
