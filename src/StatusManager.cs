using System.Collections.Generic;
using UnityEngine;

//******************************************************************************************************************************
//
//                                        >>> STATUS MANAGER <<<
//
//  Script Info:
//  --------------
//      Status effects (SE) of the creatures as the server applies them: injuries (direct damage and
//      bleeding), poisonings by SE id, burning and explosions, eating and drinking, medication, the
//      rest a bed gives, and the main state (normal, immobilized, dead) that follows from the health.
//      The state change runs through NpcManager.SetCreatureMainStatusUpdate like a networked one.
//
//******************************************************************************************************************************

public static class StatusManager
{
	/// <summary>
	/// What killed (or took down) a creature; sent as a byte in NTS_CreatureStatusState.
	/// </summary>
	public enum KILLTYPE
	{
		NULL,
		ATTACK_MELEE,
		ATTACK_RANGE,
		BLEEDING,
		POISONING,
		BURNING,
		EXPLOSION,
		TEST
	}

	/// <summary>
	/// How a creature stays in a bed: sleeping or lying (resting, immobilized); NULL when it left.
	/// </summary>
	public enum SE_STAY_CONTROLLER_UPDATE_TYPE
	{
		NULL,
		SLEEP_IN_BED,
		LAY_IN_BED
	}

	/// <summary>
	/// Game time (ms) between two runs of the effects over time.
	/// </summary>
	public const long UPDATE_INTERVAL = 1000L;

	/// <summary>
	/// Game ms of one game minute (the unit of bleeding, recover and consume values).
	/// </summary>
	public const float MS_PER_MINUTE = 1000f;

	/// <summary>
	/// Share of a poisoning's value that becomes damage per game minute.
	/// </summary>
	public const float POISONING_DAMAGE_PER_MINUTE = 0.1f;

	/// <summary>
	/// Health a creature in bed regains per game minute, times the bed's healing factor.
	/// </summary>
	public const float BED_HEALING_PER_MINUTE = 0.05f;

	/// <summary>
	/// Health a creature needs at least to stay on its feet after a heavy hit; below it (but alive)
	/// it is immobilized when that is allowed.
	/// </summary>
	public const float IMMOBILIZE_HEALTH01 = 0.15f;

	/// <summary>
	/// One injury: the bleeding it causes per game minute until TimeStampBleedingEnd, and the time
	/// its recovery needs; medication stops the bleeding.
	/// </summary>
	public class SEInjury
	{
		public ItemSEInjury ItemSEInjury;
		public int BodyPartID;
		public float BleedingDamagePerMinute;
		public long TimeStampBleedingEnd;
		public long TimeStampRecovered;
		public float MedicateValue;
	}

	/// <summary>
	/// Effects of one creature.
	/// </summary>
	public class SEState
	{
		public List<SEInjury> Injuries = new List<SEInjury>();
		public Dictionary<int, float> Poisonings = new Dictionary<int, float>();
		public SE_STAY_CONTROLLER_UPDATE_TYPE StayType;
		public float Comfort;
		public float HealingFactor;
		public object LastDamageDealer;
		public KILLTYPE LastKillType;
		public int LastSEID = -1;
	}

	private static readonly Dictionary<CreatureStatusController, SEState> states = new Dictionary<CreatureStatusController, SEState>();

	private static long timeStampLastUpdate;

	public static SEState GetSEState(CreatureStatusController statusController)
	{
		SEState state;
		if (!states.TryGetValue(statusController, out state))
		{
			state = new SEState();
			states[statusController] = state;
		}
		return state;
	}

	public static void DestroyAll()
	{
		states.Clear();
	}

	#region DAMAGE

	/// <summary>
	/// Server: an injury hits the creature: the direct damage and direct bleeding come off its
	/// health at once (as injury damage), the hit creature's AI group learns of the dealer (fights
	/// back), the bleeding runs on for bleedingTime minutes, a skill gain of the attacker is applied,
	/// and a creature without health left dies (or goes down, when bailout spares it).
	/// </summary>
	public static void NTSendAddSEInjuryServer(CreatureStatusController statusController, ItemSEInjury itemSEInjury, float damage, float directBleedDamage, float bleedingDamagePerMinute, float bleedingTime, float recoverTime, float medicateValue, int bodyPartID, KILLTYPE killType, NTS_NpcSkillSyncInfo ntsSkill, object damageDealer, bool bailout)
	{
		if (statusController == null || statusController.IsDead() || statusController.IsDestroyed)
		{
			return;
		}
		SEState state = GetSEState(statusController);
		state.LastDamageDealer = damageDealer;
		state.LastKillType = killType;
		state.LastSEID = itemSEInjury == null ? -1 : itemSEInjury.ID;

		AICF.AICF_StatusControllerDamageActionServer(statusController.ReferencedObject, damageDealer, damage + directBleedDamage);
		NTS_SEInjuryAdd nts = new NTS_SEInjuryAdd { TimeStamp = NTTimeManager.NTTimeGame, NTIdentityIDObject = NTIdentityManager.GetIDOfObject(statusController.ReferencedObject), SEID = state.LastSEID, BodyPartID = (byte)bodyPartID, Damage = damage, BleedingDamageDirect = directBleedDamage, BleedingDamagePerMinute = bleedingDamagePerMinute, BleedingTime = bleedingTime, RecoverTime = recoverTime, NTS_NpcSkillSyncInfo = ntsSkill };
		NTAddSEInjury(statusController, nts, itemSEInjury, medicateValue);
		MainManager.NetworkMainManager.NetworkStatusManager.SendSEInjuryAddServer(nts);
		CheckHealth(statusController, killType, bailout);
	}

	/// <summary>
	/// Server and clients: the injury's entry (its bleeding and recovery from its time stamp), the
	/// attacker's skill gain and the direct damage off the creature's health.
	/// </summary>
	public static void NTAddSEInjury(CreatureStatusController statusController, NTS_SEInjuryAdd nts, ItemSEInjury itemSEInjury, float medicateValue)
	{
		GetSEState(statusController).Injuries.Add(new SEInjury
		{
			ItemSEInjury = itemSEInjury,
			BodyPartID = nts.BodyPartID,
			BleedingDamagePerMinute = nts.BleedingDamagePerMinute,
			TimeStampBleedingEnd = nts.TimeStamp + (long)(nts.BleedingTime * MS_PER_MINUTE),
			TimeStampRecovered = nts.TimeStamp + (long)(nts.RecoverTime * MS_PER_MINUTE),
			MedicateValue = medicateValue
		});

		NpcAttributeManager.NTAddSkillToNpcCheckServerToClient(nts.NTS_NpcSkillSyncInfo);

		float total = nts.Damage + nts.BleedingDamageDirect;
		statusController.CurrentHealth -= total;
		statusController.DamageByInjury += total;
	}

	/// <summary>
	/// Server: a poisoning of the SE id grows by value; it harms the creature over time.
	/// </summary>
	public static void NTSendAddSEPoisoningsServer(CreatureStatusController statusController, int seID, float value)
	{
		if (statusController == null || statusController.IsDead() || value <= 0f)
		{
			return;
		}
		SEState state = GetSEState(statusController);
		float current;
		state.Poisonings.TryGetValue(seID, out current);
		state.Poisonings[seID] = current + value;
	}

	/// <summary>
	/// Remaining value of the creature's poisoning of that SE id (0 without one).
	/// </summary>
	public static float GetSEPoisoningValue(CreatureStatusController statusController, int seID)
	{
		SEState state;
		float value;
		if (statusController != null && states.TryGetValue(statusController, out state) && state.Poisonings.TryGetValue(seID, out value))
		{
			return value;
		}
		return 0f;
	}

	/// <summary>
	/// Server: fire takes the damage factor (of its health) and sets the creature burning.
	/// </summary>
	public static void BurnStatusControllerServer(CreatureStatusController statusController, object damageDealer, float damageFactor)
	{
		if (statusController == null || statusController.IsDead())
		{
			return;
		}
		long timeStamp = NTTimeManager.NTTimeGame;
		statusController.SEBurning.AddBurning(damageFactor, timeStamp, StatusSEBurning.RECOVER_PER_MINUTE_DEFAULT);
		SEState state = GetSEState(statusController);
		state.LastDamageDealer = damageDealer;
		state.LastKillType = KILLTYPE.BURNING;
		float damage = statusController.MaxHealth * damageFactor;
		statusController.CurrentHealth -= damage;
		statusController.DamageByInjury += damage;
		CheckHealth(statusController, KILLTYPE.BURNING, false);
	}

	/// <summary>
	/// Server: the creatures an explosion hit take its explosion and fire damage, its acid as a
	/// poisoning, and are knocked down for the immobilized time when they survive.
	/// </summary>
	public static void ExplodeStatusControllerServer(List<CombatManager.CombatExplosionEffectInfo> infos, object damageDealer)
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		foreach (CombatManager.CombatExplosionEffectInfo info in infos)
		{
			CreatureStatusController statusController = info.StatusController as CreatureStatusController;
			if (statusController == null || statusController.IsDead())
			{
				continue;
			}
			SEState state = GetSEState(statusController);
			state.LastDamageDealer = damageDealer;
			state.LastKillType = KILLTYPE.EXPLOSION;
			statusController.SEExplosion.AddBurning(1f, timeStamp, StatusSEBurning.RECOVER_PER_MINUTE_DEFAULT);
			float damage = info.ExplosionDamage + info.FireDamage;
			statusController.CurrentHealth -= damage;
			statusController.DamageByInjury += damage;
			if (info.AcidDamage > 0f)
			{
				float current;
				state.Poisonings.TryGetValue(-1, out current);
				state.Poisonings[-1] = current + info.AcidDamage;
			}
			CheckHealth(statusController, KILLTYPE.EXPLOSION, info.ImmobilizedTime <= 0f);
			if (!statusController.IsDead() && info.ImmobilizedTime > 0f && statusController.StatusImmobilizedController.IsImmobilizeAllowed())
			{
				SetState(statusController, StatusController.STATE.IMMOBILIZED, KILLTYPE.EXPLOSION);
			}
		}
	}

	/// <summary>
	/// Health at 0 kills the creature; low health immobilizes it (unless bailout spares it or it
	/// may not be immobilized now).
	/// </summary>
	private static void CheckHealth(CreatureStatusController statusController, KILLTYPE killType, bool bailout)
	{
		if (statusController.CurrentHealth <= 0f)
		{
			statusController.CurrentHealth = 0f;
			SetState(statusController, StatusController.STATE.DEAD, killType);
			return;
		}
		if (!bailout && !statusController.IsImmobilized() && statusController.CurrentHealth < statusController.MaxHealth * IMMOBILIZE_HEALTH01 && statusController.StatusImmobilizedController.IsImmobilizeAllowed())
		{
			statusController.StatusImmobilizedController.StartImmobilized();
			SetState(statusController, StatusController.STATE.IMMOBILIZED, killType);
		}
	}

	/// <summary>
	/// Sets the main state and lets the creature (and NpcManager) act on it, as a state update
	/// from the network would; a dead creature leaves its corpse (and what it carried) as items.
	/// </summary>
	private static void SetState(CreatureStatusController statusController, StatusController.STATE newState, KILLTYPE killType)
	{
		if (statusController.State == newState)
		{
			return;
		}
		statusController.State = newState;
		Creature creature = statusController.ReferencedObject as Creature;
		if (creature == null)
		{
			return;
		}
		SEState state = GetSEState(statusController);
		if (newState == StatusController.STATE.DEAD && state.LastDamageDealer != null)
		{
			AIStatisticsManager.AddAIPlayerStatisticCreatureFromObject(state.LastDamageDealer, creature.ItemCreature.PSIItem.ID, 0, 1);
		}
		NTS_CreatureStatusState nts = new NTS_CreatureStatusState
		{
			TimeStamp = NTTimeManager.NTTimeGame,
			Type = (byte)newState,
			SEIDMortal = state.LastSEID,
			KillType = (byte)killType,
			IsInBed = CreatureJobOffState.IsInBed(creature)
		};
		MainManager.NpcManager.SetCreatureMainStatusUpdate(creature, nts);
		NTS_ItemContainersSpawn ntsItemContainersSpawn = default(NTS_ItemContainersSpawn);
		if (newState == StatusController.STATE.DEAD)
		{
			// A hunted animal's corpse belongs to its hunter's colony, whose colonists butcher it.
			int ownerID = creature is Animal && state.LastDamageDealer is Creature hunter ? hunter.NTIdentity.OwnerID : creature.NTIdentity.OwnerID;
			ntsItemContainersSpawn = MainManager.ItemContainerManager.CreateItemContainersDeadCreature(creature, Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock(), ownerID, true);
		}
		MainManager.NetworkMainManager.NetworkStatusManager.SendCreatureMainStatusUpdateServer(new NTS_CreatureMainStatusUpdate { NTIdentityIDCreature = creature.NTIdentity.ID, NTS_CreatureStatusState = nts, NTS_ItemContainersSpawn = ntsItemContainersSpawn });
	}

	#endregion

	#region NEEDS_AND_CARE

	/// <summary>
	/// Server: the creature finished eating or drinking: food (from the supply bag or the ground,
	/// value in game minutes of food) or the consumed item's value fills the food need, and the item
	/// gives its poisonings (by their probability) and moods. noTable is 1 for a meal without a table.
	/// </summary>
	public static void NTSEConsumeControllerUpdateServer(CreatureStatusController statusController, Item item, bool isFood, bool isDrink, bool isGround, float value, byte noTable)
	{
		if (statusController == null)
		{
			return;
		}
		float minutes = value;
		ItemConsumable itemConsumable = item as ItemConsumable;
		if (itemConsumable != null)
		{
			minutes = itemConsumable.PSIConsume.ConsumeValue;
			foreach (PSISEPoisoningInfo psi in itemConsumable.PSIConsume.SEPoisoningInfos)
			{
				if (TRandom.GetRandomCheck01(psi.Probability))
				{
					NTSendAddSEPoisoningsServer(statusController, psi.SEID, psi.Value);
				}
			}
			foreach (int smID in itemConsumable.PSIConsume.CausingSMs)
			{
				MoodManager.NTSendADDSMServer(statusController, smID, NTTimeManager.NTTimeGame, SMBase.CAUSEOBJECTTYPE.NULL, -1, int.MinValue);
			}
			TryAddDietMood(statusController.ReferencedObject as Npc, item as ItemFood);
		}
		if (isFood || isDrink || isGround || itemConsumable != null)
		{
			statusController.StatusFoodController.AddFood(minutes * MS_PER_MINUTE * StatusFoodController.DECREASE_PER_MS);
			SendFoodServer(statusController, item, isFood, isDrink, false);
		}
	}

	/// <summary>
	/// Server: the creature's food value after it ate goes to the clients.
	/// </summary>
	private static void SendFoodServer(CreatureStatusController statusController, Item item, bool isFood, bool isDrink, bool isAnimal)
	{
		MainManager.NetworkMainManager.NetworkStatusManager.SendSEConsumeControllerUpdateServer(new NTS_SEConsumeControllerUpdate { TimeStamp = NTTimeManager.NTTimeGame, NTIdentityIDObject = NTIdentityManager.GetIDOfObject(statusController.ReferencedObject), NewValue = statusController.StatusFoodController.AchievedValue, ItemConsumableID = item == null ? -1 : item.PSIItem.ID, IsFood = isFood, IsDrink = isDrink, IsAnimal = isAnimal });
	}

	/// <summary>
	/// A meat eater or vegetarian colonist is pleased by meat or fish (meat eater) or by
	/// vegetables, fruit and grain (vegetarian), and displeased by the other; its name panel shows
	/// what it ate.
	/// </summary>
	private static void TryAddDietMood(Npc npc, ItemFood itemFood)
	{
		if (npc == null || itemFood == null)
		{
			return;
		}
		ItemFoodManager.FOOD_TYPE foodType = itemFood.PSIFood.FoodType;
		bool isMeat = foodType == ItemFoodManager.FOOD_TYPE.MEAT || foodType == ItemFoodManager.FOOD_TYPE.FISH;
		bool isVegetable = foodType == ItemFoodManager.FOOD_TYPE.VEGETABLE || foodType == ItemFoodManager.FOOD_TYPE.FRUIT || foodType == ItemFoodManager.FOOD_TYPE.GRAIN;
		if (!isMeat && !isVegetable)
		{
			return;
		}
		int smID;
		if (npc.NpcAttributeController.HasTrait(NpcTraitManager.TRAIT_TYPE.MEATEATER))
		{
			smID = isMeat ? MoodIDs.ID_MEATEATER_POSITIVE : MoodIDs.ID_MEATEATER_NEGATIVE;
		}
		else if (npc.NpcAttributeController.HasTrait(NpcTraitManager.TRAIT_TYPE.VEGETARIAN))
		{
			smID = isVegetable ? MoodIDs.ID_VEGETARIAN_POSITIVE : MoodIDs.ID_VEGETARIAN_NEGATIVE;
		}
		else
		{
			return;
		}
		MoodManager.NTSendADDSMServer(npc.NpcStatusController, smID, NTTimeManager.NTTimeGame, SMBase.CAUSEOBJECTTYPE.NULL, -1, int.MinValue);
		MoodIndicationManager.TryAddMoodIndicatorToNpc(npc, isMeat ? MoodIndicationManager.MI_TYPE.EATEN_MEAT : MoodIndicationManager.MI_TYPE.EATEN_VEGETABLES);
	}

	/// <summary>
	/// Server: an animal ate for the given game minutes of food.
	/// </summary>
	public static void NTSendSEFoodControllerUpdateAnimalServer(CreatureStatusController statusController, float minutes)
	{
		if (statusController != null)
		{
			statusController.StatusFoodController.AddFood(minutes * MS_PER_MINUTE * StatusFoodController.DECREASE_PER_MS);
			SendFoodServer(statusController, null, true, false, true);
		}
	}

	/// <summary>
	/// Server: how the creature stays in a bed (sleeping or lying) with the bed's comfort and
	/// healing factor; the healing runs over time in UpdateStatusManager.
	/// </summary>
	public static void NTSendSEREstControllerUpdateServer(CreatureStatusController statusController, SE_STAY_CONTROLLER_UPDATE_TYPE type, float comfort, float healingFactor)
	{
		if (statusController == null)
		{
			return;
		}
		NTSERestControllerUpdate(statusController, type, comfort, healingFactor);
		MainManager.NetworkMainManager.NetworkStatusManager.SendSERestControllerUpdateServer(new NTS_SERestControllerUpdate { TimeStamp = NTTimeManager.NTTimeGame, NTIdentityIDObject = NTIdentityManager.GetIDOfObject(statusController.ReferencedObject), Type = (byte)type, Type2 = (byte)comfort, HealingFactor = healingFactor });
	}

	/// <summary>
	/// Server and clients: the stay type, comfort (Type2 on the network) and healing factor.
	/// </summary>
	public static void NTSERestControllerUpdate(CreatureStatusController statusController, SE_STAY_CONTROLLER_UPDATE_TYPE type, float comfort, float healingFactor)
	{
		SEState state = GetSEState(statusController);
		state.StayType = type;
		state.Comfort = comfort;
		state.HealingFactor = healingFactor;
	}

	/// <summary>
	/// Server: a doctor treats the patient: the medicine value heals health (injury damage first,
	/// then disease), stops the bleeding of the injuries it covers, and with a radiation removal
	/// lowers the poisoning of that SE id.
	/// </summary>
	public static void NTSendMedicateServer(Npc doctor, CreatureStatusController patient, float medicineValue, float radiationRemoveValue, int seIDRadiation)
	{
		if (patient == null || patient.IsDead())
		{
			return;
		}
		NTMedicate(patient, medicineValue, radiationRemoveValue, seIDRadiation);
		MainManager.NetworkMainManager.NetworkStatusManager.SendSEMedicateServer(new NTS_SEMedicate { TimeStamp = NTTimeManager.NTTimeGame, NTIdentityIDObject = NTIdentityManager.GetIDOfObject(patient.ReferencedObject), MedicateValue = medicineValue, MedicatePoisoningValue = radiationRemoveValue, SEID = seIDRadiation, NTS_NpcSkillSyncInfo = NpcAttributeManager.ASV_Medicine(doctor, Mathf.RoundToInt(medicineValue)) });
	}

	/// <summary>
	/// Server and clients: the treatment's healing, stopped bleedings and lowered radiation.
	/// </summary>
	public static void NTMedicate(CreatureStatusController patient, float medicineValue, float radiationRemoveValue, int seIDRadiation)
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		SEState state = GetSEState(patient);

		float left = medicineValue;
		foreach (SEInjury injury in state.Injuries)
		{
			if (left <= 0f)
			{
				break;
			}
			if (injury.TimeStampBleedingEnd > timeStamp)
			{
				injury.TimeStampBleedingEnd = timeStamp;
				left -= injury.MedicateValue;
			}
		}

		float heal = Mathf.Max(0f, medicineValue);
		patient.CurrentHealth = Mathf.Min(patient.MaxHealth, patient.CurrentHealth + heal);
		float fromInjury = Mathf.Min(patient.DamageByInjury, heal);
		patient.DamageByInjury -= fromInjury;
		patient.DamageByDisease = Mathf.Max(0f, patient.DamageByDisease - (heal - fromInjury));

		if (seIDRadiation != -1 && radiationRemoveValue > 0f)
		{
			float current;
			if (state.Poisonings.TryGetValue(seIDRadiation, out current))
			{
				current -= radiationRemoveValue;
				if (current <= 0f)
				{
					state.Poisonings.Remove(seIDRadiation);
				}
				else
				{
					state.Poisonings[seIDRadiation] = current;
				}
			}
		}
	}

	#endregion

	#region UPDATE

	/// <summary>
	/// Once per UPDATE_INTERVAL of game time: bleeding and poisonings harm, beds heal, recovered
	/// injuries are dropped, and a creature losing its last health to them dies.
	/// </summary>
	public static void UpdateStatusManager()
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		long delta = timeStamp - timeStampLastUpdate;
		if (delta < UPDATE_INTERVAL && delta >= 0L)
		{
			return;
		}
		timeStampLastUpdate = timeStamp;
		if (delta < 0L || !NTSettings.IsServer())
		{
			return;
		}
		float minutes = delta / MS_PER_MINUTE;

		// Radiation where a creature stands (RadiationManager's sources) adds to its radiation
		// poisoning, less its resistance.
		List<Creature> creatures = new List<Creature>(NpcManager.Npcs);
		creatures.AddRange(NpcManager.Animals);
		foreach (Creature creature in creatures)
		{
			MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
			if (moveController != null)
			{
				float radiation = RadiationManager.GetRadiationAt(moveController.GetCurrentPosition()) * (1f - creature.ItemCreature.PSICreatureStatusInfo.RadiationResistance);
				NTSendAddSEPoisoningsServer(Creature.TryGetStatusControllerOfCreature(creature), CreatureStatusController.SE_ID_RADIATION, radiation * minutes);
			}
		}

		List<CreatureStatusController> gone = null;
		foreach (KeyValuePair<CreatureStatusController, SEState> pair in new List<KeyValuePair<CreatureStatusController, SEState>>(states))
		{
			CreatureStatusController statusController = pair.Key;
			SEState state = pair.Value;
			if (statusController == null || statusController.IsDestroyed)
			{
				if (gone == null)
				{
					gone = new List<CreatureStatusController>();
				}
				gone.Add(statusController);
				continue;
			}
			if (statusController.IsDead())
			{
				continue;
			}
			// The knock-down ends with the immobilized controller's active time.
			if (statusController.IsImmobilized() && !statusController.StatusImmobilizedController.IsActive)
			{
				SetState(statusController, StatusController.STATE.NORMAL, KILLTYPE.NULL);
			}

			float bleeding = 0f;
			foreach (SEInjury injury in state.Injuries)
			{
				if (injury.TimeStampBleedingEnd > timeStamp)
				{
					bleeding += injury.BleedingDamagePerMinute * minutes;
				}
			}
			state.Injuries.RemoveAll(x => x.TimeStampRecovered <= timeStamp && x.TimeStampBleedingEnd <= timeStamp);

			float poisoning = 0f;
			List<int> ids = new List<int>(state.Poisonings.Keys);
			foreach (int id in ids)
			{
				float value = state.Poisonings[id];
				float damage = Mathf.Min(value, value * POISONING_DAMAGE_PER_MINUTE * minutes);
				poisoning += damage;
				if (value - damage <= 0.01f)
				{
					state.Poisonings.Remove(id);
				}
				else
				{
					state.Poisonings[id] = value - damage;
				}
			}

			statusController.CurrentHealth -= bleeding + poisoning;
			statusController.DamageByInjury += bleeding;
			statusController.DamageByPoisoning += poisoning;

			if (state.StayType != SE_STAY_CONTROLLER_UPDATE_TYPE.NULL && statusController.StatusStayController.IsInBed())
			{
				statusController.CurrentHealth = Mathf.Min(statusController.MaxHealth, statusController.CurrentHealth + BED_HEALING_PER_MINUTE * state.HealingFactor * minutes);
			}

			if (bleeding > 0f || poisoning > 0f)
			{
				CheckHealth(statusController, bleeding >= poisoning ? KILLTYPE.BLEEDING : KILLTYPE.POISONING, true);
			}
		}
		if (gone != null)
		{
			foreach (CreatureStatusController statusController in gone)
			{
				states.Remove(statusController);
			}
		}
	}

	#endregion

	#region TESTS

	/// <summary>
	/// Console command: takes the colonist down (immobilized) at once.
	/// </summary>
	public static void ImmobilizeTest(Npc npc)
	{
		if (npc != null && !npc.NpcStatusController.IsDead())
		{
			npc.NpcStatusController.StatusImmobilizedController.StartImmobilized();
			SetState(npc.NpcStatusController, StatusController.STATE.IMMOBILIZED, KILLTYPE.TEST);
		}
	}

	/// <summary>
	/// Console command: kills the colonist at once.
	/// </summary>
	public static void KillTest(Npc npc)
	{
		if (npc != null && !npc.NpcStatusController.IsDead())
		{
			npc.NpcStatusController.CurrentHealth = 0f;
			SetState(npc.NpcStatusController, StatusController.STATE.DEAD, KILLTYPE.TEST);
		}
	}

	/// <summary>
	/// Console command: brings the colonist back to full health and the normal state, its effects
	/// cleared, out of its corpse.
	/// </summary>
	public static void AliveTest(Npc npc)
	{
		if (npc == null)
		{
			return;
		}
		states.Remove(npc.NpcStatusController);
		npc.NpcStatusController.DamageByInjury = 0f;
		npc.NpcStatusController.DamageByDisease = 0f;
		npc.NpcStatusController.DamageByPoisoning = 0f;
		npc.NpcStatusController.CurrentHealth = npc.NpcStatusController.MaxHealth;
		SetState(npc.NpcStatusController, StatusController.STATE.NORMAL, KILLTYPE.TEST);
		// It gets up where its corpse lies (hauled maybe), and the corpse's pile goes.
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(npc);
		ItemContainer corpse = moveController.MoveControllerAsItemInfo.LinkedItemContainer;
		if (corpse != null)
		{
			moveController.SetMoveControllerAsItem(null, null);
			moveController.SetInstantForcedAt(corpse.TerrainBlock);
			ItemCreator.DestroyItemContainerServer(corpse, ItemCreator.DESTROY_TYPE.REMOVED);
		}
	}

	#endregion
}
