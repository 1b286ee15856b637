using System;

/// <summary>
/// Saved state of WeaponControllerPistol.
/// WeaponControllerPistol.Save fills it and WeaponControllerPistol.Load reads it back. It is part of SaveNpcItemUseController.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveWeaponGunController
{
}
