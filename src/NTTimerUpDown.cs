using UnityEngine;

/// <summary>
/// A value between 0 and 1 that climbs in TimeUp seconds while switched on and sinks in TimeDown
/// seconds while off, e.g. to spin a machine up and down smoothly.
/// </summary>
public class NTTimerUpDown
{
	public enum MODE
	{
		/// <summary>
		/// Follows the switch: up while on, down while off.
		/// </summary>
		NULL,
		/// <summary>
		/// One pulse: switching on climbs to 1, which switches off again, so it sinks back to 0.
		/// </summary>
		UPDOWN1,
	}

	public float TimeUp;

	public float TimeDown;

	public MODE Mode;

	public bool IsOn;

	public float CurrentValue;

	public NTTimerUpDown(float timeUp, float timeDown, MODE mode)
	{
		this.TimeUp = timeUp;
		this.TimeDown = timeDown;
		this.Mode = mode;
	}

	public SaveNTTimerUpDown Save()
	{
		return new SaveNTTimerUpDown
		{
			IsOn = this.IsOn,
			CurrentValue = this.CurrentValue
		};
	}

	public void Load(SaveNTTimerUpDown save)
	{
		this.IsOn = save.IsOn;
		this.CurrentValue = save.CurrentValue;
	}

	public void SetOnOff(bool isOn)
	{
		this.IsOn = isOn;
	}

	/// <summary>
	/// Moves on by the game time of the frame; isInstant jumps straight to the end it is heading for.
	/// </summary>
	public void Update(bool isInstant)
	{
		if (isInstant)
		{
			this.CurrentValue = this.IsOn ? 1f : 0f;
			this.CheckPulse();
			return;
		}
		this.Step(NTTimeManager.DELTA);
	}

	/// <summary>
	/// Moves on by the real time of the frame, also while the game is stopped.
	/// </summary>
	public void UpdateASync()
	{
		this.Step(Time.deltaTime);
	}

	public float GetCurrentValue()
	{
		return this.CurrentValue;
	}

	private void Step(float delta)
	{
		if (this.IsOn)
		{
			this.CurrentValue = this.TimeUp > 0f ? Mathf.Min(1f, this.CurrentValue + delta / this.TimeUp) : 1f;
		}
		else
		{
			this.CurrentValue = this.TimeDown > 0f ? Mathf.Max(0f, this.CurrentValue - delta / this.TimeDown) : 0f;
		}
		this.CheckPulse();
	}

	private void CheckPulse()
	{
		if (this.Mode == MODE.UPDOWN1 && this.IsOn && this.CurrentValue >= 1f)
		{
			this.IsOn = false;
		}
	}
}
