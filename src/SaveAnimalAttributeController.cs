using System;

/// <summary>
/// Saved state of AnimalAttributeController.
/// AnimalAttributeController.Save fills it and AnimalAttributeController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAnimalAttributeController
{
	public SaveNpcAttributeSpeedModule SaveNpcAttributeSpeedModuleRunSpeed;
	public SaveNpcAttributeSpeedModule SaveNpcAttributeSpeedConsume;
	public SaveNpcAttributeSpeedModule SaveNpcAttributeSpeedModuleConstruction;
}
