using UnityEngine;

/// <summary>
/// A rocket launcher.
/// </summary>
[System.Serializable]
public class ItemWeaponRangeRPG : ItemWeaponRangeAmmo
{
    [SerializeField]
    public PSIWeaponRPGInfo PSIWeaponRPGInfo = new PSIWeaponRPGInfo();
}
