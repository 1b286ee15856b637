using UnityEngine;

/// <summary>
/// A flamethrower; it burns fuel from its ammo items.
/// </summary>
[System.Serializable]
public class ItemWeaponRangeFlamethrower : ItemWeaponRangeAmmo
{
    [SerializeField]
    public PSIWeaponFlamethrowerInfo PSIWeaponFlamethrowerInfo = new PSIWeaponFlamethrowerInfo();
}
