using System;

/// <summary>
/// Saved state of WeaponControllerRocketLauncher.
/// WeaponControllerRocketLauncher.Save fills it and WeaponControllerRocketLauncher.Load reads it back. It is part of SaveNpcItemUseController.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveWeaponRPGController
{
}
