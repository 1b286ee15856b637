using UnityEngine;

/// <summary>
/// A ranged weapon. It carries melee and defence info as well, for close combat.
/// </summary>
[System.Serializable]
public class ItemWeaponRange : ItemEquipment
{
    [SerializeField]
    public PSICombatInfoDefence PSICombatInfoDefence = new PSICombatInfoDefence();
    [SerializeField]
    public PSICombatInfoMelee PSICombatInfoMelee = new PSICombatInfoMelee();
    [SerializeField]
    public PSICombatInfoRange PSICombatInfoRange = new PSICombatInfoRange();
}
