using System;

/// <summary>
/// Saved state of WeaponGunShootController.
/// WeaponGunShootController.Save fills it and WeaponGunShootController.Load reads it back. It is part of SaveAnimalRangeAttackController.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveWeaponGunShootController
{
}
