using System.Collections.Generic;

/// <summary>
/// The combat values one attack is made with (a creature's melee or range values, a turret's
/// shot, a projectile's load). CombatInfoMelee and CombatInfoRange hold copies of the item data, so
/// the values can be changed for one creature or shot without touching the item.
/// </summary>
[System.Serializable]
public abstract class CombatInfo
{
	public PSICombatSEinjuryInfo PSICombatSEinjuryInfo = new PSICombatSEinjuryInfo();

	public PSICombatSkillInfo PSICombatSkillInfo = new PSICombatSkillInfo();

	public List<PSISEPoisoningInfo> PSISEPoisoningInfos = new List<PSISEPoisoningInfo>();

	/// <summary>
	/// Damage, bleeding and recovery of the injury a hit causes.
	/// </summary>
	public PSICombatSEinjuryInfo GetPSICombatSEinjuryInfo()
	{
		return this.PSICombatSEinjuryInfo;
	}

	/// <summary>
	/// Skill points the attacker gains for a hit.
	/// </summary>
	public PSICombatSkillInfo GetPSICombatSkillInfo()
	{
		return this.PSICombatSkillInfo;
	}

	/// <summary>
	/// Poisonings a hit adds to the target.
	/// </summary>
	public List<PSISEPoisoningInfo> GetPSISEPoisoningInfos()
	{
		return this.PSISEPoisoningInfos;
	}

	protected void CopyFrom(PSICombatSEinjuryInfo injuryInfo, PSICombatSkillInfo skillInfo, List<PSISEPoisoningInfo> poisoningInfos)
	{
		this.PSICombatSEinjuryInfo = (injuryInfo == null) ? new PSICombatSEinjuryInfo() : new PSICombatSEinjuryInfo
		{
			Damage = injuryInfo.Damage,
			DamageBuildComponent = injuryInfo.DamageBuildComponent,
			BleedingDamagePerMinute = injuryInfo.BleedingDamagePerMinute,
			BleedingTime = injuryInfo.BleedingTime,
			RecoverTime = injuryInfo.RecoverTime,
			MedicateValue = injuryInfo.MedicateValue,
			SEID = injuryInfo.SEID
		};
		this.PSICombatSkillInfo = (skillInfo == null) ? new PSICombatSkillInfo() : new PSICombatSkillInfo
		{
			SkillValueCreature = skillInfo.SkillValueCreature,
			SkillValueConstruction = skillInfo.SkillValueConstruction
		};
		// The poisoning entries are item data that is only read, so the list is copied but the
		// entries are shared.
		this.PSISEPoisoningInfos = (poisoningInfos == null) ? new List<PSISEPoisoningInfo>() : new List<PSISEPoisoningInfo>(poisoningInfos);
	}
}
