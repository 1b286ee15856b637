/*
 * Adds defence and melee combat data to equipment; Unity serializes both, and each starts as a new
 * instance rather than null.
 */
using UnityEngine;

/// <summary>
/// A melee weapon.
/// </summary>
[System.Serializable]
public class ItemWeaponMelee : ItemEquipment
{
    [SerializeField]
    public PSICombatInfoDefence PSICombatInfoDefence = new PSICombatInfoDefence();
    [SerializeField]
    public PSICombatInfoMelee PSICombatInfoMelee = new PSICombatInfoMelee();
}
