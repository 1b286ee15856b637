using System;

/// <summary>
/// Saved state of WeaponControllerBow.
/// WeaponControllerBow.Save fills it and WeaponControllerBow.Load reads it back. It is part of SaveNpcItemUseController.
/// Fields: the running aim (draw and bend) of the bow.
/// </summary>
[Serializable]
public class SaveWeaponBowController
{
    public bool IsAiming;
    public long TimeStampAimStart;
    public int CurrentSeed;
}
