using UnityEngine;

/// <summary>
/// The burnt look a fire or an explosion leaves on a creature: it starts at a strength (0..1) at a
/// game time and fades back to nothing at RecoverPerMinute a game minute (one game minute is
/// 1 000 ms). Look controllers read it to blend their burn overlay.
/// </summary>
public class StatusSEBurning
{
	/// <summary>
	/// A full burn fades in twenty game minutes by default.
	/// </summary>
	public const float RECOVER_PER_MINUTE_DEFAULT = 0.05f;

	public float StartValue;

	public long TimeStampStart;

	public float RecoverPerMinute = StatusSEBurning.RECOVER_PER_MINUTE_DEFAULT;

	public StatusSEBurning()
	{
	}

	/// <summary>
	/// Burns the creature at the given time: the new burn adds to what is left of the old one.
	/// </summary>
	public void AddBurning(float value, long timeStamp, float recoverPerMinute)
	{
		float left = this.GetBurningLookValue(timeStamp);
		this.StartValue = Mathf.Clamp01(left + value);
		this.TimeStampStart = timeStamp;
		this.RecoverPerMinute = (recoverPerMinute > 0f) ? recoverPerMinute : StatusSEBurning.RECOVER_PER_MINUTE_DEFAULT;
	}

	public void Clear()
	{
		this.StartValue = 0f;
	}

	/// <summary>
	/// Strength of the burnt look at the given game time, 0..1.
	/// </summary>
	public float GetBurningLookValue(long timeStamp)
	{
		if (this.StartValue <= 0f)
		{
			return 0f;
		}
		float minutes = Mathf.Max(0f, (float)(timeStamp - this.TimeStampStart) / 1000f);
		return Mathf.Clamp01(this.StartValue - minutes * this.RecoverPerMinute);
	}

	public bool IsBurning(long timeStamp)
	{
		return this.GetBurningLookValue(timeStamp) > 0f;
	}
}
