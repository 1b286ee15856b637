using UnityEngine;

/// <summary>
/// A ranged weapon that uses up ammunition items (or fuel) held in PSIWeaponAmmoItemsInfo.
/// </summary>
[System.Serializable]
public class ItemWeaponRangeAmmo : ItemWeaponRange
{
    [SerializeField]
    public PSIWeaponAmmoItemsInfo PSIWeaponAmmoItemsInfo = new PSIWeaponAmmoItemsInfo();
}
