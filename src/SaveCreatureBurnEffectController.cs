using System;

/// <summary>
/// Saved state of CreatureBurnEffectController.
/// CreatureBurnEffectController.Save fills it and CreatureBurnEffectController.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureBurnEffectController
{
	public float LastAlphaValue;
	public float CurrentAlphaValue;
}
