/*
 * Drives a fading blood overlay for a creature. AddValue turns it on, sets full alpha, restarts
 * both timers and accumulates a clamped load value. Each Update first waits for the active timer,
 * then fades alpha with the remove timer and switches off when that timer completes. Load and Save
 * copy the same six values, including both timers' state.
 */
using UnityEngine;
public class CreatureBloodEffectController
{
	private bool IsOn;

	/// <summary>
	/// Update only starts the fade once this timer's CheckWithMaxSet reports true.
	/// </summary>
	public NTTimerCoolDown ntTimerCDActive = new NTTimerCoolDown(150000L);

	public NTTimerCoolDown ntTimerCDRemove = new NTTimerCoolDown(3000L);

	/// <summary>
	/// Update copies CurrentAlphaValue here on every call, even while off, so after one idle call
	/// both values match.
	/// </summary>
	public float LastAlphaValue;

	public float CurrentAlphaValue;

	public float LoadValue;

	public void Load(SaveCreatureBloodEffectController save)
	{
		this.ntTimerCDActive.Load(save.NTTimerCDActive);
		this.ntTimerCDRemove.Load(save.NTTimerCDRemove);
		this.IsOn = save.IsOn;
		this.LastAlphaValue = save.LastAlphaValue;
		this.CurrentAlphaValue = save.CurrentAlphaValue;
		this.LoadValue = save.LoadValue;
	}

	public SaveCreatureBloodEffectController Save()
	{
		return new SaveCreatureBloodEffectController
		{
			NTTimerCDActive = this.ntTimerCDActive.Save(),
			NTTimerCDRemove = this.ntTimerCDRemove.Save(),
			IsOn = this.IsOn,
			LastAlphaValue = this.LastAlphaValue,
			CurrentAlphaValue = this.CurrentAlphaValue,
			LoadValue = this.LoadValue
		};
	}

	public void Update()
	{
		this.LastAlphaValue = this.CurrentAlphaValue;
		if (!this.IsOn)
		{
			return;
		}
		this.ntTimerCDActive.Update();
		if (this.ntTimerCDActive.CheckWithMaxSet())
		{
			this.ntTimerCDRemove.Update();
			// The alpha falls as the remove timer advances; if GetValue01 returns 0.25, alpha
			// becomes 0.75.
			this.CurrentAlphaValue = 1f - this.ntTimerCDRemove.GetValue01();
			if (this.ntTimerCDRemove.CheckWithMaxSet())
			{
				// Switching off resets LoadValue but leaves CurrentAlphaValue at its last faded
				// value.
				this.IsOn = false;
				this.LoadValue = 0f;
				return;
			}
		}
	}

	public void AddValue(float value)
	{
		this.IsOn = true;
		this.ntTimerCDActive.SetMin();
		this.ntTimerCDRemove.SetMin();
		this.CurrentAlphaValue = 1f;
		// The load value accumulates but stays in 0..1, so 0.7 plus 0.5 gives 1.0.
		this.LoadValue = Mathf.Clamp01(this.LoadValue + value);
	}
}
