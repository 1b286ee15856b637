using UnityEngine;

/// <summary>
/// Status of a living creature (colonist or animal) on top of the plain health and state of
/// StatusController: its needs and their controllers (age, food, sleep, wants, mood,
/// immobilization, stay in a bed or seat, day plan, body parts), the progress of being fed and
/// being medicated, the bed slot it uses, the damage it carries by kind, and the medicate, stay in
/// bed and food settings the owner sets in the creature's settings panel. Setting changes are made
/// locally and sent to the other machines as one settings update (NTS_StateUpdateNpcStatusSettings).
/// </summary>
public class CreatureStatusController : StatusController
{
	public CreatureStatusController()
	{
	}

	#region Fields

	public StatusAgeController StatusAgeController = new StatusAgeController();

	public StatusFoodController StatusFoodController = new StatusFoodController();

	public StatusSleepController StatusSleepController = new StatusSleepController();

	public StatusWantController StatusWantController = new StatusWantController();

	public StatusMoodController StatusMoodController = new StatusMoodController();

	public StatusImmobilizedController StatusImmobilizedController = new StatusImmobilizedController();

	public StatusStayController StatusStayController = new StatusStayController();

	public StatusScheduleController StatusScheduleController = new StatusScheduleController();

	public StatusBodyPartInfo StatusBodyPartInfo = new StatusBodyPartInfo();

	/// <summary>
	/// Burnt look left by fire and by explosions; the look controllers add both.
	/// </summary>
	public StatusSEBurning SEBurning = new StatusSEBurning();

	public StatusSEBurning SEExplosion = new StatusSEBurning();

	/// <summary>
	/// Progress of the creature eating or drinking (CreatureJobConsume).
	/// </summary>
	public NTProgressController NTProgressControllerConsume = new NTProgressController();

	/// <summary>
	/// Progress of the creature being medicated by a doctor (NpcJobMedicate).
	/// </summary>
	public NTProgressController NTProgressControllerMedicate = new NTProgressController();

	/// <summary>
	/// Held by the doctor who medicates this creature, so only one doctor treats it at a time.
	/// </summary>
	public TProgressLock TProgressLockMedicate = new TProgressLock();

	/// <summary>
	/// The bed slot the creature is linked to (BedNpcSlot sets and clears it); null when it has no
	/// bed.
	/// </summary>
	public BedNpcSlot BedNpcSlotCurrent;

	/// <summary>
	/// Health points the creature has lost to injuries, diseases and poisonings; the status effects
	/// add to these and medication and healing take from them.
	/// </summary>
	public float DamageByInjury;

	public float DamageByDisease;

	public float DamageByPoisoning;

	// Settings of the settings panel (status tab): the creature stays in bed until the part of its
	// health taken by each kind of damage is healed over these values (0..1).
	public float StayInBedUntilInjuryHealthOver = CreatureStatusController.STAY_IN_BED_DEFAULT;

	public float StayInBedUntilDiseaseHealthOver = CreatureStatusController.STAY_IN_BED_DEFAULT;

	public float StayInBedUntilPoisoningHealthOver = CreatureStatusController.STAY_IN_BED_DEFAULT;

	/// <summary>
	/// Whether doctors treat the creature's radiation.
	/// </summary>
	public bool IsMedicateRadiation = true;

	// Medicine levels 1 to 3 doctors may use on the creature.
	public bool MedicinLevelAllowed0 = true;

	public bool MedicinLevelAllowed1 = true;

	public bool MedicinLevelAllowed2 = true;

	// Settings of the food tab: meal levels 1 to 3 the creature may eat.
	public bool MealLevelAllowed0 = true;

	public bool MealLevelAllowed1 = true;

	public bool MealLevelAllowed2 = true;

	/// <summary>
	/// Index of the chosen food focus (the radio buttons of the food tab); 0 is no focus.
	/// </summary>
	public int FoodFocus;

	/// <summary>
	/// Whether a cannibal creature prefers human meat.
	/// </summary>
	public bool FoodFocusCannibal;

	/// <summary>
	/// Default of the stay in bed settings: stay until 80 % of the damaged health is back.
	/// </summary>
	public const float STAY_IN_BED_DEFAULT = 0.8f;

	/// <summary>
	/// The creature this controller belongs to.
	/// </summary>
	public Creature Creature { get; private set; }

	/// <summary>
	/// Game speed the status effects of the creature run at (NTTimeManager.SPEED_MODIFIER).
	/// </summary>
	public float SpeedModifier { get; private set; } = 1f;

	/// <summary>
	/// Whether the creature is shown (not hidden under a roof or in a cave layer).
	/// </summary>
	public bool IsVisible { get; private set; } = true;

	/// <summary>
	/// The object the creature's body is linked to as an item (a carrier or a container); null
	/// while the creature is in the world by itself.
	/// </summary>
	public object LinkedItemObject { get; private set; }

	protected bool isCaptive;

	protected bool isDecomposing;

	#endregion Fields

	#region Init

	/// <summary>
	/// Runs before Init: age and maximum age of the creature at the given time.
	/// </summary>
	public void InitPre(float age, float maxAge, long timeStamp)
	{
		this.StatusAgeController.Init(age, maxAge, timeStamp);
	}

	/// <summary>
	/// Takes health, day plan and body parts from the creature's item, and starts with no damage,
	/// no bed and no stay.
	/// </summary>
	public override void Init(object referencedObject, long timeStamp)
	{
		base.Init(referencedObject, timeStamp);
		this.Creature = referencedObject as Creature;
		if (this.Creature != null && this.Creature.ItemCreature != null)
		{
			PSICreatureStatusInfo psiStatus = this.Creature.ItemCreature.PSICreatureStatusInfo;
			if (psiStatus.MaxHealth > 0f)
			{
				this.MaxHealth = psiStatus.MaxHealth;
			}
			this.StatusScheduleController.SetHourTypes(psiStatus.Schedules);
			this.StatusBodyPartInfo.Init(psiStatus.PSICreatureBodyPartInfos);
		}
		this.CurrentHealth = this.MaxHealth;
		this.DamageByInjury = 0f;
		this.DamageByDisease = 0f;
		this.DamageByPoisoning = 0f;
		this.SEBurning.Clear();
		this.SEExplosion.Clear();
		this.BedNpcSlotCurrent = null;
		this.LinkedItemObject = null;
		this.isCaptive = false;
		this.isDecomposing = false;
		this.StatusStayController.ReInitNull();
		this.StatusWantController.Init(this);
	}

	/// <summary>
	/// Runs after Init on a new creature (not on load), once its owner is known: the owner's
	/// colonists start with the settings the owner last chose for all of them.
	/// </summary>
	public void InitAfterInit(int ownerID)
	{
		if (!(this.Creature is Npc))
		{
			return;
		}
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NpcStatusController != this && npc.NTIdentity.OwnerID == ownerID && !npc.NpcStatusController.IsDestroyed)
			{
				this.ApplySettings(npc.NpcStatusController.CreateNTSSettings());
				return;
			}
		}
	}

	#endregion Init

	#region Update

	/// <summary>
	/// Runs the needs of a living creature on game time (food, sleep, mood, immobilization and
	/// want timers), keeps health inside its bounds, takes the damage kinds down with it when
	/// health came back, and holds a staying creature at its stay place.
	/// </summary>
	public virtual void UpdateStatusController()
	{
		this.CurrentHealth = Mathf.Clamp(this.CurrentHealth, 0f, this.MaxHealth);
		float damageMissing = this.MaxHealth - this.CurrentHealth;
		float damageKinds = this.DamageByInjury + this.DamageByDisease + this.DamageByPoisoning;
		// Healing gives health back without naming a kind; the kinds shrink in proportion, so
		// their sum never exceeds the health that is really missing.
		if (damageKinds > damageMissing && damageKinds > 0f)
		{
			float factor = damageMissing / damageKinds;
			this.DamageByInjury *= factor;
			this.DamageByDisease *= factor;
			this.DamageByPoisoning *= factor;
		}
		// Needs run only for living creatures.
		if (!this.IsDead() && !this.IsDestroyed)
		{
			long deltaMs = NTTimeManager.DELTAL;
			this.StatusFoodController.UpdateFood(deltaMs);
			this.StatusSleepController.UpdateSleep(deltaMs, this.IsSleeping());
			this.StatusMoodController.UpdateMood();
			this.StatusImmobilizedController.UpdateImmobilized();
			this.StatusWantController.UpdateWant();
		}
		if (this.StatusStayController.IsStaying() && this.LinkedItemObject == null && !this.IsDestroyed)
		{
			base.transform.position = this.StatusStayController.Position;
			base.transform.rotation = this.StatusStayController.Rotation;
		}
	}

	public void SetAllSpeeds(float speed)
	{
		this.SpeedModifier = speed;
	}

	public void SetVisible(bool isVisible)
	{
		this.IsVisible = isVisible;
	}

	/// <summary>
	/// Called when the creature's body is linked to an object as an item, or unlinked (null).
	/// </summary>
	public void OnLinkItemActon(object linkedObject)
	{
		this.LinkedItemObject = linkedObject;
		if (linkedObject != null)
		{
			// A carried body lies nowhere, so it no longer stays in a bed or seat.
			this.StatusStayController.ReInitNull();
		}
	}

	#endregion Update

	#region State

	public bool IsAlive()
	{
		return !this.IsDead() && !this.IsDestroyed;
	}

	/// <summary>
	/// Creatures are also blocked while their body is linked to something as an item.
	/// </summary>
	public override bool IsBlockedAll()
	{
		return base.IsBlockedAll() || this.LinkedItemObject != null;
	}

	/// <summary>
	/// True once the creature was removed from the world (its object may still exist for this
	/// frame).
	/// </summary>
	public bool IsDestroyedd()
	{
		return this.IsDestroyed;
	}

	public bool IsCaptive()
	{
		return this.isCaptive;
	}

	/// <summary>
	/// A dead creature whose body started to decompose.
	/// </summary>
	public bool IsDecomposing()
	{
		return this.IsDead() && this.isDecomposing;
	}

	/// <summary>
	/// Set by the decay of the dead body once it reached its decompose stage.
	/// </summary>
	public void SetDecomposing(bool value)
	{
		this.isDecomposing = value;
	}

	/// <summary>
	/// Server: the body decomposes, on the clients too.
	/// </summary>
	public void SetDecomposingServer()
	{
		this.SetDecomposing(true);
		MainManager.NetworkMainManager.NetworkStatusManager.SendSEDecayUpdateServer(new NTS_SEDecayUpdate { TimeStamp = NTTimeManager.NTTimeGame, NTIdentityIDObject = this.GetNTIdentity().ID, IsDecomposing = true });
	}

	/// <summary>
	/// True when the creature has the cannibal trait; only colonists have traits.
	/// </summary>
	public bool IsCannibal()
	{
		CreatureAttributeController creatureAttributeController = Creature.TryGetCreatureAttributeController(this.Creature);
		return creatureAttributeController != null && creatureAttributeController.HasTrait(NpcTraitManager.TRAIT_TYPE.CANNIBAL);
	}

	public bool IsSleeping()
	{
		return this.StatusStayController.Type == StatusStayController.STAY_TYPE.SLEEP_IN_BED;
	}

	public bool IsMaxHealth()
	{
		return this.CurrentHealth >= this.MaxHealth;
	}

	#endregion State

	#region Medicate

	/// <summary>
	/// A living creature that lost health to injuries or diseases needs a doctor.
	/// </summary>
	public bool IsToMedicate()
	{
		return !this.IsDead() && this.GetMedicateValue() > 0f;
	}

	/// <summary>
	/// A living creature that carries the given poisoning (204 is radiation) needs a doctor, if
	/// the owner lets doctors treat radiation.
	/// </summary>
	public bool IsToMedicatePoisoning(int seID)
	{
		if (this.IsDead())
		{
			return false;
		}
		if (seID == CreatureStatusController.SE_ID_RADIATION && !this.IsMedicateRadiation)
		{
			return false;
		}
		return this.GetMedicatePoisoningValue(seID) > 0f;
	}

	/// <summary>
	/// The health a doctor has to give back: the damage by injuries and diseases.
	/// </summary>
	public float GetMedicateValue()
	{
		return this.DamageByInjury + this.DamageByDisease;
	}

	public float GetMedicatePoisoningValue(int seID)
	{
		return StatusManager.GetSEPoisoningValue(this, seID);
	}

	/// <summary>
	/// Status effect id of radiation poisoning.
	/// </summary>
	public const int SE_ID_RADIATION = 204;

	/// <summary>
	/// Part of the maximum health taken by each kind of damage (0..1).
	/// </summary>
	public float GetCurrentDamageByInjuryFactor()
	{
		return this.GetDamageFactor(this.DamageByInjury);
	}

	public float GetCurrentDamageByDiseaseFactor()
	{
		return this.GetDamageFactor(this.DamageByDisease);
	}

	public float GetCurrentDamageByPoisoningFactor()
	{
		return this.GetDamageFactor(this.DamageByPoisoning);
	}

	private float GetDamageFactor(float damage)
	{
		if (this.MaxHealth <= 0f)
		{
			return 0f;
		}
		return Mathf.Clamp01(damage / this.MaxHealth);
	}

	/// <summary>
	/// Whether the creature should go on resting in bed: the health left by any kind of damage is
	/// still under the value its owner set for that kind.
	/// </summary>
	public bool IsStayInBedByHealth()
	{
		return 1f - this.GetCurrentDamageByInjuryFactor() < this.StayInBedUntilInjuryHealthOver && this.DamageByInjury > 0f
			|| 1f - this.GetCurrentDamageByDiseaseFactor() < this.StayInBedUntilDiseaseHealthOver && this.DamageByDisease > 0f
			|| 1f - this.GetCurrentDamageByPoisoningFactor() < this.StayInBedUntilPoisoningHealthOver && this.DamageByPoisoning > 0f;
	}

	#endregion Medicate

	#region Combat

	/// <summary>
	/// Skill a melee attacker gains for a hit on this creature is multiplied by this.
	/// </summary>
	public float SkillValueMeleeHitMultiplier
	{
		get
		{
			return (this.Creature == null || this.Creature.ItemCreature == null) ? 1f : this.Creature.ItemCreature.PSICreatureStatusInfo.SkillValueMeleeHitMultiplier;
		}
	}

	public float SkillValueRangeHitMultiplier
	{
		get
		{
			return (this.Creature == null || this.Creature.ItemCreature == null) ? 1f : this.Creature.ItemCreature.PSICreatureStatusInfo.SkillValueRangeHitMultiplier;
		}
	}

	public override TerrainBlock GetTerrainBlockOfStatusController()
	{
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(this.Creature);
		if (moveController == null)
		{
			return base.GetTerrainBlockOfStatusController();
		}
		return moveController.GetCurrentTerrainBlock();
	}

	#endregion Combat

	#region Stay

	/// <summary>
	/// The creature lies or sits at the given place (bed or spaceship seat) until the stay ends.
	/// </summary>
	public void ReInitStayController(StatusStayController.STAY_TYPE stayType, Vector3 position, Quaternion rotation)
	{
		this.StatusStayController.ReInit(stayType, position, rotation);
	}

	public void ReInitStayControllerNull()
	{
		this.StatusStayController.ReInitNull();
	}

	#endregion Stay

	#region Captive

	public void SetCaptive(bool value, long timeStamp)
	{
		this.isCaptive = value;
		if (this.Creature != null)
		{
			this.Creature.UpdateUI();
		}
	}

	#endregion Captive

	#region Settings

	public void NTStateUpdateStayInBedUntilInjuryHealthOver(float value)
	{
		this.StayInBedUntilInjuryHealthOver = Mathf.Clamp01(value);
		this.NTSendSettings();
	}

	public void NTStateUpdateStayInBedUntilDiseaseHealthOver(float value)
	{
		this.StayInBedUntilDiseaseHealthOver = Mathf.Clamp01(value);
		this.NTSendSettings();
	}

	public void NTStateUpdateStayInBedUntilPoisoningHealthOver(float value)
	{
		this.StayInBedUntilPoisoningHealthOver = Mathf.Clamp01(value);
		this.NTSendSettings();
	}

	public void NTStateUpdateIsMedicateradiation(bool value)
	{
		this.IsMedicateRadiation = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateMedicinLevelAllowed0(bool value)
	{
		this.MedicinLevelAllowed0 = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateMedicinLevelAllowed1(bool value)
	{
		this.MedicinLevelAllowed1 = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateMedicinLevelAllowed2(bool value)
	{
		this.MedicinLevelAllowed2 = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateMealLevelAllowed0(bool value)
	{
		this.MealLevelAllowed0 = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateMealLevelAllowed1(bool value)
	{
		this.MealLevelAllowed1 = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateMealLevelAllowed2(bool value)
	{
		this.MealLevelAllowed2 = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateIsFoodFocus(int value)
	{
		this.FoodFocus = value;
		this.NTSendSettings();
	}

	public void NTStateUpdateIsFoodFocusCannibal(bool value)
	{
		this.FoodFocusCannibal = value;
		this.NTSendSettings();
	}

	/// <summary>
	/// Copies this creature's settings to every other colonist of the same owner: the status
	/// settings (stay in bed, medicine) when isStatus, otherwise the food settings.
	/// </summary>
	public void NTSetThisSettingsForAllNpcs(bool isStatus)
	{
		int ownerID = this.GetOwnerID();
		foreach (Npc npc in NpcManager.Npcs)
		{
			CreatureStatusController other = npc.NpcStatusController;
			if (other == this || other.IsDestroyed || npc.NTIdentity.OwnerID != ownerID)
			{
				continue;
			}
			if (isStatus)
			{
				other.StayInBedUntilInjuryHealthOver = this.StayInBedUntilInjuryHealthOver;
				other.StayInBedUntilDiseaseHealthOver = this.StayInBedUntilDiseaseHealthOver;
				other.StayInBedUntilPoisoningHealthOver = this.StayInBedUntilPoisoningHealthOver;
				other.IsMedicateRadiation = this.IsMedicateRadiation;
				other.MedicinLevelAllowed0 = this.MedicinLevelAllowed0;
				other.MedicinLevelAllowed1 = this.MedicinLevelAllowed1;
				other.MedicinLevelAllowed2 = this.MedicinLevelAllowed2;
			}
			else
			{
				other.MealLevelAllowed0 = this.MealLevelAllowed0;
				other.MealLevelAllowed1 = this.MealLevelAllowed1;
				other.MealLevelAllowed2 = this.MealLevelAllowed2;
				other.FoodFocus = this.FoodFocus;
				other.FoodFocusCannibal = this.FoodFocusCannibal;
			}
			other.NTSendSettings();
		}
	}

	/// <summary>
	/// Settings update from another machine.
	/// </summary>
	public void NTStateUpdateFromNTS(NTS_StateUpdateNpcStatusSettings nts)
	{
		this.ApplySettings(nts);
		if (this.Creature != null)
		{
			this.Creature.UpdateUI();
		}
	}

	public NTS_StateUpdateNpcStatusSettings CreateNTSSettings()
	{
		NTIdentity ntIdentity = this.GetNTIdentity();
		return new NTS_StateUpdateNpcStatusSettings
		{
			NTIdentityIDNpc = (ntIdentity == null) ? -1 : ntIdentity.ID,
			StayInBedUntilInjuryHealthOver = this.StayInBedUntilInjuryHealthOver,
			StayInBedUntilDiseaseHealthOver = this.StayInBedUntilDiseaseHealthOver,
			StayInBedUntilPoisoningHealthOver = this.StayInBedUntilPoisoningHealthOver,
			IsMedicateRadiation = this.IsMedicateRadiation,
			MedicinLevelAllowed0 = this.MedicinLevelAllowed0,
			MedicinLevelAllowed1 = this.MedicinLevelAllowed1,
			MedicinLevelAllowed2 = this.MedicinLevelAllowed2,
			MealLevelAllowed0 = this.MealLevelAllowed0,
			MealLevelAllowed1 = this.MealLevelAllowed1,
			MealLevelAllowed2 = this.MealLevelAllowed2,
			FoodFocus = (byte)this.FoodFocus,
			FoodFocusCannibal = this.FoodFocusCannibal
		};
	}

	private void ApplySettings(NTS_StateUpdateNpcStatusSettings nts)
	{
		this.StayInBedUntilInjuryHealthOver = nts.StayInBedUntilInjuryHealthOver;
		this.StayInBedUntilDiseaseHealthOver = nts.StayInBedUntilDiseaseHealthOver;
		this.StayInBedUntilPoisoningHealthOver = nts.StayInBedUntilPoisoningHealthOver;
		this.IsMedicateRadiation = nts.IsMedicateRadiation;
		this.MedicinLevelAllowed0 = nts.MedicinLevelAllowed0;
		this.MedicinLevelAllowed1 = nts.MedicinLevelAllowed1;
		this.MedicinLevelAllowed2 = nts.MedicinLevelAllowed2;
		this.MealLevelAllowed0 = nts.MealLevelAllowed0;
		this.MealLevelAllowed1 = nts.MealLevelAllowed1;
		this.MealLevelAllowed2 = nts.MealLevelAllowed2;
		this.FoodFocus = nts.FoodFocus;
		this.FoodFocusCannibal = nts.FoodFocusCannibal;
	}

	/// <summary>
	/// Queues the settings of this creature for the other machines (sent with the next state
	/// update round, the latest values per creature).
	/// </summary>
	private void NTSendSettings()
	{
		NTIdentity ntIdentity = this.GetNTIdentity();
		if (ntIdentity == null)
		{
			return;
		}
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerNpcStatusSettings.AddStateUpdate(ntIdentity.ID, this.CreateNTSSettings());
	}

	#endregion Settings

	#region Save

	public void Save(SaveNpcStatusController save)
	{
		save.State = this.State;
		save.MaxHealth = this.MaxHealth;
		save.CurrentHealth = this.CurrentHealth;
		save.TimeStamp = this.timeStamp;
		save.DamageByInjury = this.DamageByInjury;
		save.DamageByDisease = this.DamageByDisease;
		save.DamageByPoisoning = this.DamageByPoisoning;
		save.IsCaptive = this.isCaptive;
		save.IsDecomposing = this.isDecomposing;
		save.NTS_StateUpdateNpcStatusSettings = this.CreateNTSSettings();
		save.SaveNTProgressControllerConsume = this.NTProgressControllerConsume.Save();
		save.SaveNTProgressControllerMedicate = this.NTProgressControllerMedicate.Save();
		save.FoodAchievedValue = this.StatusFoodController.AchievedValue;
		save.SleepAchievedValue = this.StatusSleepController.AchievedValue;
	}

	public void Load(SaveNpcStatusController save)
	{
		this.State = save.State;
		this.MaxHealth = save.MaxHealth;
		this.CurrentHealth = save.CurrentHealth;
		this.timeStamp = save.TimeStamp;
		this.DamageByInjury = save.DamageByInjury;
		this.DamageByDisease = save.DamageByDisease;
		this.DamageByPoisoning = save.DamageByPoisoning;
		this.isCaptive = save.IsCaptive;
		this.isDecomposing = save.IsDecomposing;
		this.ApplySettings(save.NTS_StateUpdateNpcStatusSettings);
		this.NTProgressControllerConsume.Load(save.SaveNTProgressControllerConsume);
		this.NTProgressControllerMedicate.Load(save.SaveNTProgressControllerMedicate);
		this.StatusFoodController.AchievedValue = save.FoodAchievedValue;
		this.StatusSleepController.AchievedValue = save.SleepAchievedValue;
	}

	#endregion Save
}
