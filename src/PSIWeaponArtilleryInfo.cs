using UnityEngine;

/// <summary>
/// Artillery: aiming and reloading time, accuracy and the shot sound.
/// </summary>
[System.Serializable]
public class PSIWeaponArtilleryInfo
{
    public float AimingTime;
    public float ReloadingTime;
    public float ShootAccuracy;
    public PSIAudioInfo PSIAudioInfoShot = new PSIAudioInfo();
}
