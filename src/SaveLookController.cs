using System;

/// <summary>
/// Saved state of CreatureLookController.
/// CreatureLookController.Save fills it and CreatureLookController.Load reads it back.
/// </summary>
[Serializable]
public class SaveLookController
{
	public SaveCreatureBloodEffectController SaveCreatureBloodEffectController;
	public SaveCreatureBurnEffectController SaveCreatureBurnEffectController;
}
