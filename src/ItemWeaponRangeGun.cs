using UnityEngine;

/// <summary>
/// A gun, with its shells.
/// </summary>
[System.Serializable]
public class ItemWeaponRangeGun : ItemWeaponRange
{
    [SerializeField]
    public PSIWeaponGunInfo PSIWeaponGunInfo = new PSIWeaponGunInfo();
    [SerializeField]
    public PSIWeaponShellInfo PSIWeaponShellInfo = new PSIWeaponShellInfo();
}
