using UnityEngine;

/// <summary>
/// A blocking item (shield) worn in the block holder.
/// </summary>
[System.Serializable]
public class ItemWeaponBlock : ItemEquipment
{
    [SerializeField]
    public PSICombatInfoDefence PSICombatInfoDefence = new PSICombatInfoDefence();
    [SerializeField]
    public PSIWeaponShieldInfo PSIWeaponShieldInfo = new PSIWeaponShieldInfo();
}
