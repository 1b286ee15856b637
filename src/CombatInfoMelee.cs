/// <summary>
/// Melee values of an attacker: force against the target's defence, swing speed, and the area
/// swing (AOE) with its range, cool down and chance.
/// </summary>
[System.Serializable]
public class CombatInfoMelee : CombatInfo
{
	public float WeaponMeleeForce;

	public float WeaponMeleeSpeed;

	public bool IsAOE;

	public float RangeAOE;

	public float AnimationOffSet = 0.25f;

	public float CoolDownAOE = 2.5f;

	public float ChanceAOE = 1f;

	/// <summary>
	/// Melee values taken from item data (a creature, a weapon, a build component that strikes
	/// back); null data gives the defaults.
	/// </summary>
	public static CombatInfoMelee Create(PSICombatInfoMelee psi)
	{
		CombatInfoMelee combatInfoMelee = new CombatInfoMelee();
		if (psi == null)
		{
			return combatInfoMelee;
		}
		combatInfoMelee.WeaponMeleeForce = psi.WeaponMeleeForce;
		combatInfoMelee.WeaponMeleeSpeed = psi.WeaponMeleeSpeed;
		combatInfoMelee.IsAOE = psi.IsAOE;
		combatInfoMelee.RangeAOE = psi.RangeAOE;
		combatInfoMelee.AnimationOffSet = psi.AnimationOffSet;
		combatInfoMelee.CoolDownAOE = psi.CoolDownAOE;
		combatInfoMelee.ChanceAOE = psi.ChanceAOE;
		combatInfoMelee.CopyFrom(psi.PSICombatSEinjuryInfo, psi.PSICombatSkillInfo, psi.PSISEPoisoningInfos);
		return combatInfoMelee;
	}
}
