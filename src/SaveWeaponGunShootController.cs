using System;

/// <summary>
/// Saved state of WeaponControllerPistol.GunShootController.
/// GunShootController.Save fills it and GunShootController.Load reads it back. It is part of SaveAnimalRangeAttackController and SaveWeaponGunController.
/// Fields: the aim cycle of the shoot controller and the shots still to fire.
/// </summary>
[Serializable]
public class SaveWeaponGunShootController
{
    public bool IsAiming;
    public long TimeStampAimStart;
    public int ShotsQueued;
    public int CurrentSeed;
    public long[] ShotTimeStamps;
}
