using UnityEngine;

/// <summary>
/// A bow or crossbow.
/// </summary>
[System.Serializable]
public class ItemWeaponRangeBow : ItemWeaponRange
{
    [SerializeField]
    public PSIWeaponBowInfo PSIWeaponBowInfo = new PSIWeaponBowInfo();
}
