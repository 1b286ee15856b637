using System.Collections.Generic;

/// <summary>
/// Attributes of a colonist on top of the creature attributes (speed modules, attribute infos,
/// traits, expectations): its skills by type (value, level, talent), the speed module of
/// medicating, its trait and expectation controllers, and the charisma that trading reads.
/// </summary>
public class NpcAttributeController : CreatureAttributeController
{
	/// <summary>
	/// One skill of a colonist: its raw value, the level that value gives, the talent level (0 to
	/// 2) and the sub types it covers.
	/// </summary>
	public class NpcSkill
	{
		public NpcAttributeManager.SKILL_TYPE SkillType;

		public int Value;

		public int Level;

		public byte TalentLevel;

		public byte[] Types = new byte[0];

		public NpcSkill()
		{
		}

		/// <summary>
		/// Sets the value and the level it gives.
		/// </summary>
		public void SetValue(int value)
		{
			this.Value = value;
			this.Level = NpcAttributeManager.GetSkillLevelFromValue(value);
		}
	}

	public NpcAttributeController()
	{
	}

	public Npc Npc { get; private set; }

	public Dictionary<NpcAttributeManager.SKILL_TYPE, NpcSkill> SkillValues = new Dictionary<NpcAttributeManager.SKILL_TYPE, NpcSkill>();

	/// <summary>
	/// Speed at which the colonist medicates others (NpcJobMedicate).
	/// </summary>
	public NpcAttributeSpeedModule NpcAttributeSpeedModuleMedicate = new NpcAttributeSpeedModule();

	public NpcTraitController NpcTraitController = new NpcTraitController();

	public NpcExpectationController NpcExpectationController = new NpcExpectationController();

	/// <summary>
	/// Ids of the traits the colonist was created with (from its init info); NpcTraitManager turns
	/// them into NpcTraitInfos when it starts the colonist.
	/// </summary>
	public List<int> TraitIDs = new List<int>();

	/// <summary>
	/// Mental values the colonist was created with (from its init info).
	/// </summary>
	public int[] MentalValues = new int[0];

	public void Init(Npc npc)
	{
		base.InitBase(npc);
		this.Npc = npc;
	}

	/// <summary>
	/// Takes the skills (one entry a skill type, in the order of SKILL_TYPE) and the mental values
	/// of the init info; runs for new and for loaded colonists.
	/// </summary>
	public void ReInitSkillsFromNpcInitInfo(NpcInitInfo npcInitInfo)
	{
		this.SkillValues.Clear();
		for (int i = 0; i < npcInitInfo.SkillValues.Length; i++)
		{
			NpcSkillSetInfo npcSkillSetInfo = npcInitInfo.SkillValues[i];
			NpcSkill npcSkill = new NpcSkill
			{
				SkillType = (NpcAttributeManager.SKILL_TYPE)i,
				TalentLevel = npcSkillSetInfo.TalentLevel,
				Types = npcSkillSetInfo.Types ?? new byte[0]
			};
			npcSkill.SetValue(npcSkillSetInfo.Value);
			this.SkillValues[npcSkill.SkillType] = npcSkill;
		}
		// Callers index SkillValues by every skill type, so types the init info lacks (older
		// saves) get an empty skill.
		foreach (NpcAttributeManager.SKILL_TYPE skillType in System.Enum.GetValues(typeof(NpcAttributeManager.SKILL_TYPE)))
		{
			this.GetSkill(skillType);
		}
		this.MentalValues = (npcInitInfo.MentalValues == null) ? new int[0] : (int[])npcInitInfo.MentalValues.Clone();
	}

	/// <summary>
	/// Takes the trait ids of the init info for a new colonist; NpcTraitManager.InitNpcOnStart
	/// turns them into traits right after. Trait slots of -1 are empty.
	/// </summary>
	public void ReInitTraitsFromNpcInitInfo(NpcInitInfo npcInitInfo, long timeStamp)
	{
		this.TraitIDs.Clear();
		foreach (int traitID in npcInitInfo.Traits)
		{
			if (traitID != -1 && !this.TraitIDs.Contains(traitID))
			{
				this.TraitIDs.Add(traitID);
			}
		}
	}

	/// <summary>
	/// Skill of the given type; a colonist without that skill gets an empty one, so callers can
	/// index SkillValues by every type.
	/// </summary>
	public NpcSkill GetSkill(NpcAttributeManager.SKILL_TYPE skillType)
	{
		NpcSkill npcSkill;
		if (!this.SkillValues.TryGetValue(skillType, out npcSkill))
		{
			npcSkill = new NpcSkill
			{
				SkillType = skillType
			};
			npcSkill.SetValue(0);
			this.SkillValues[skillType] = npcSkill;
		}
		return npcSkill;
	}

	/// <summary>
	/// The medicate module advances on game time together with the creature's speed modules.
	/// </summary>
	public override void UpdateAttributeController()
	{
		base.UpdateAttributeController();
		this.NpcAttributeSpeedModuleMedicate.UpdateController(NTTimeManager.NTTimeGame);
	}

	/// <summary>
	/// Factor the colonist's talk gives prices and counts in trades: 1 plus the summed charisma
	/// attribute modifiers (for example from traits, mood or clothes).
	/// </summary>
	public float AttributeCharismModifier
	{
		get
		{
			return 1f + NpcAttributeManager.GetFinalNpcAttributeInfosValue(this.Npc, NpcAttributeManager.ATT_MOD.CHARISM_TALK);
		}
	}
}
