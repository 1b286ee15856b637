using System;

/// <summary>
/// Saved state of BCMEffectTransformUpdater.
/// BCMEffectTransformUpdater.Save fills it and BCMEffectTransformUpdater.Load reads it back.
/// </summary>
[Serializable]
public class SaveBCMEffectTransformUpdater : SaveBCMEffectBase
{
	public SaveNTTimerUpDown SaveNTTimerUpDown;
	public float CurrentRot;
	public float shiftValue;
	public bool isShiftUp;
}
