using System;

/// <summary>
/// Saved state of CreatureBloodEffectController.
/// CreatureBloodEffectController.Save fills it and CreatureBloodEffectController.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureBloodEffectController
{
	public SaveNTTimerCoolDown NTTimerCDActive;
	public SaveNTTimerCoolDown NTTimerCDRemove;
	public bool IsOn;
	public float LastAlphaValue;
	public float CurrentAlphaValue;
	public float LoadValue;
}
