using System;

/// <summary>
/// Saved state of WeaponControllerRocketLauncher.
/// WeaponControllerRocketLauncher.Save fills it and WeaponControllerRocketLauncher.Load reads it back. It is part of SaveNpcItemUseController.
/// Fields: the running aim and the reload of the rocket launcher.
/// </summary>
[Serializable]
public class SaveWeaponRPGController
{
    public bool IsAiming;
    public long TimeStampAimStart;
    public long TimeStampReloaded;
    public int CurrentSeed;
}
