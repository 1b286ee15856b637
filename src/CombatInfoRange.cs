/// <summary>
/// Range values of a shot: force against the target's defence, the maximum range, the range a
/// hunter keeps to its target, and the projectile kind.
/// </summary>
[System.Serializable]
public class CombatInfoRange : CombatInfo
{
	public string ProjectileType;

	public float WeaponRangeForce;

	public float RangeMax = 5f;

	public float RangeHunting = 1.5f;

	/// <summary>
	/// Range values taken from item data; null data gives the defaults.
	/// </summary>
	public static CombatInfoRange Create(PSICombatInfoRange psi)
	{
		CombatInfoRange combatInfoRange = new CombatInfoRange();
		if (psi == null)
		{
			return combatInfoRange;
		}
		combatInfoRange.ProjectileType = psi.ProjectileType;
		combatInfoRange.WeaponRangeForce = psi.WeaponRangeForce;
		combatInfoRange.RangeMax = psi.RangeMax;
		combatInfoRange.RangeHunting = psi.RangeHunting;
		combatInfoRange.CopyFrom(psi.PSICombatSEinjuryInfo, psi.PSICombatSkillInfo, psi.PSISEPoisoningInfos);
		return combatInfoRange;
	}

	/// <summary>
	/// The range values of whatever fired a shot: a ranged weapon, a turret or a creature. Items
	/// without range data (a rocket, whose damage is its explosion) give the defaults.
	/// </summary>
	public static CombatInfoRange LoadFromItem(Item item)
	{
		if (item is ItemWeaponRange)
		{
			return CombatInfoRange.Create(((ItemWeaponRange)item).PSICombatInfoRange);
		}
		if (item is ItemBuildComponentTurret)
		{
			return CombatInfoRange.Create(((ItemBuildComponentTurret)item).PSICombatInfoRange);
		}
		if (item is ItemCreature)
		{
			return CombatInfoRange.Create(((ItemCreature)item).PSICreatureCombatInfo.PSICombatInfoRange);
		}
		return new CombatInfoRange();
	}

	/// <summary>
	/// An independent copy, e.g. for one projectile, so changes to it do not reach the shooter.
	/// </summary>
	public CombatInfoRange GetCopy()
	{
		CombatInfoRange copy = (CombatInfoRange)this.MemberwiseClone();
		copy.CopyFrom(this.PSICombatSEinjuryInfo, this.PSICombatSkillInfo, this.PSISEPoisoningInfos);
		return copy;
	}
}
