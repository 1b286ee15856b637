using UnityEngine;

/// <summary>
/// Artillery: aiming and reloading time, accuracy (degrees), the shell's speed and the shot sound.
/// </summary>
[System.Serializable]
public class PSIWeaponArtilleryInfo
{
    public float AimingTime;
    public float ReloadingTime;
    public float ShootAccuracy;
    public float ShootSpeed;
    public PSIAudioInfo PSIAudioInfoShot = new PSIAudioInfo();
}
