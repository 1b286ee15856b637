using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AnimalRangeAttackController.
/// AnimalRangeAttackController.Save fills it and AnimalRangeAttackController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAnimalRangeAttackController
{
	public SaveWeaponGunShootController SaveWeaponGunShootController;
	public bool IsArmed;
	public bool IsAiming;
	public List<SaveTParticleSystem> TParticleSystems = new List<SaveTParticleSystem>();
}
