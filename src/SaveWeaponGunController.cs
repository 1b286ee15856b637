using System;

/// <summary>
/// Saved state of WeaponControllerPistol.
/// WeaponControllerPistol.Save fills it and WeaponControllerPistol.Load reads it back. It is part of SaveNpcItemUseController.
/// Fields: the aim cycle of the pistol's shoot controller.
/// </summary>
[Serializable]
public class SaveWeaponGunController
{
    public SaveWeaponGunShootController SaveWeaponGunShootController;
}
