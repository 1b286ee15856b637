/*
 * Reads the AI configuration JSON files under the ai folder, turns each JSON object into its
 * runtime counterpart and registers it. Herd spawn data goes to AIAnimalManager; nest attack,
 * defend, quest and nest data, NPC group component infos and NPC groups go to AINpcCreateManager.
 * Every Load method follows the same path: CreatePath builds the location, LoadT reads it into a
 * top-level JSON container, and a loop converts each container and passes it to a manager, logging
 * its key after registration. The overloaded Convert methods descend from container to create info
 * to slot, kill item and event info, building a new runtime object at each level. Most of them
 * copy fields unchanged; the exceptions resolve a creature item by ID, turn trait key strings into
 * trait types, and reject nest rewards whose parallel lists differ in length.
 */
using System;
using UnityEngine;

public static partial class ItemLoader
{
	/// <summary>
	/// Default containers are all registered before any Nest container. Each container is filled in
	/// two steps before it is handed over: ConvertBase copies the fields both kinds share, then the
	/// kind-specific Convert appends the per-entry spawn infos. Registration happens only after
	/// both steps, so the manager never receives a half-filled container.
	/// </summary>
	private static void LoadJsonAIHerds()
	{
		string path = CreatePath("ai/aiherds/aiherds.json");
		JsonAIHerdCreateInfoMainContainer jsonAIHerdCreateInfoMainContainer = LoadT<JsonAIHerdCreateInfoMainContainer>(path);
		// If the Default or Nest list on the loaded object is null, its foreach throws and loading
		// stops there, leaving any containers registered so far in place.
		foreach (JsonAIHerdSpawnInfoContainerDefault aIHerdSpawnInfoContainersDefault in jsonAIHerdCreateInfoMainContainer.AIHerdSpawnInfoContainersDefault)
		{
			AIHerdSpawnInfoContainerDefault aIHerdSpawnInfoContainerDefault = new AIHerdSpawnInfoContainerDefault();
			ConvertBase(aIHerdSpawnInfoContainerDefault, aIHerdSpawnInfoContainersDefault);
			Convert(aIHerdSpawnInfoContainerDefault, aIHerdSpawnInfoContainersDefault);
			// Both container kinds go through the same LoadAIHerdSpawnInfo call; only the element
			// type and entry list differ.
			AIAnimalManager.LoadAIHerdSpawnInfo(aIHerdSpawnInfoContainerDefault);
			Log.Writeln("Loaded AIHerd: " + aIHerdSpawnInfoContainerDefault.KeyThis);
		}
		foreach (JsonAIHerdSpawnInfoContainerNest aIHerdSpawnInfoContainersNest in jsonAIHerdCreateInfoMainContainer.AIHerdSpawnInfoContainersNest)
		{
			AIHerdSpawnInfoContainerNest aIHerdSpawnInfoContainerNest = new AIHerdSpawnInfoContainerNest();
			ConvertBase(aIHerdSpawnInfoContainerNest, aIHerdSpawnInfoContainersNest);
			Convert(aIHerdSpawnInfoContainerNest, aIHerdSpawnInfoContainersNest);
			AIAnimalManager.LoadAIHerdSpawnInfo(aIHerdSpawnInfoContainerNest);
			Log.Writeln("Loaded AIHerd: " + aIHerdSpawnInfoContainerNest.KeyThis);
		}
	}

	/// <summary>
	/// Copies the container-level fields. Unlike the attack, defend, quest and nest create infos
	/// below, which keep ItemCreatureID as a raw ID, this stores the creature item looked up
	/// through ItemDataBase during loading. AIEvolveInfo is a new object built by the
	/// Convert(JsonAIEvolveInfo) overload.
	/// </summary>
	public static void ConvertBase(AIHerdSpawnInfoContainer a, JsonAIHerdSpawnInfoContainer j)
	{
		a.KeyThis = j.KeyThis;
		a.SpawnValue = j.SpawnValue;
		a.ItemCreature = ItemDataBase.GetItemByID<ItemCreature>(j.ItemCreatureID);
		a.AIEvolveInfo = Convert(j.AIEvolveInfo);
		a.TimeCheckSpecialJob = j.TimeCheckSpecialJob;
		a.IsAnimalAttackPlantsEventMemeber = j.IsAnimalAttackPlantsEventMemeber;
		a.StartBCMProductionsFactor = j.StartBCMProductionsFactor;
	}

	/// <summary>
	/// Copies the per-entry fields that default and nest spawn entries share. Both entry converters
	/// call this after their object initializer has run, so for any field written in both places,
	/// the value set here is the one kept.
	/// </summary>
	private static void ConvertBase(AIHerdSpawnInfo a, JsonAIHerdSpawnInfo j)
	{
		a.AITechKey = j.AITechKey;
		a.RespawnTime = j.RespawnTime;
		a.RangeAlpha = j.RangeAlpha;
		a.RangeBetas = j.RangeBetas;
		a.WaitTimeJobAttack = j.WaitTimeJobAttack;
		a.WaitTimeJobDefend = j.WaitTimeJobDefend;
		a.WaitTimeJobJump = j.WaitTimeJobJump;
		a.WaitTimeJobJumpDefend = j.WaitTimeJobJumpDefend;
		a.WaitTimeJobJumpAttack = j.WaitTimeJobJumpAttack;
		a.AIAnimalHerdAttackEventInfo = Convert(j.AIAnimalHerdAttackEventInfo);
	}

	/// <summary>
	/// Appends one converted entry per JSON entry, in JSON order. It relies on
	/// AIHerdSpawnInfoDefaults already existing after construction and does not create the list. An
	/// empty JSON list leaves the container with no entries.
	/// </summary>
	public static void Convert(AIHerdSpawnInfoContainerDefault a, JsonAIHerdSpawnInfoContainerDefault jc)
	{
		foreach (JsonAIHerdSpawnInfoDefault aIHerdSpawnInfoDefault in jc.AIHerdSpawnInfoDefaults)
		{
			a.AIHerdSpawnInfoDefaults.Add(Convert(aIHerdSpawnInfoDefault));
		}
	}

	public static AIHerdSpawnInfoDefault Convert(JsonAIHerdSpawnInfoDefault jc)
	{
		// The two default-only fields are set in the initializer; the shared fields follow through
		// ConvertBase.
		AIHerdSpawnInfoDefault aIHerdSpawnInfoDefault = new AIHerdSpawnInfoDefault
		{
			SpawnRangeStart = jc.SpawnRangeStart,
			MaxUnits = jc.MaxUnits
		};
		ConvertBase(aIHerdSpawnInfoDefault, jc);
		return aIHerdSpawnInfoDefault;
	}

	/// <summary>
	/// Same shape as the default container converter, but it fills AIHerdSpawnInfoNests from the
	/// JSON nest entries.
	/// </summary>
	public static void Convert(AIHerdSpawnInfoContainerNest a, JsonAIHerdSpawnInfoContainerNest jc)
	{
		foreach (JsonAIHerdSpawnInfoNest aIHerdSpawnInfoNest in jc.AIHerdSpawnInfoNests)
		{
			a.AIHerdSpawnInfoNests.Add(Convert(aIHerdSpawnInfoNest));
		}
	}

	public static AIHerdSpawnInfoNest Convert(JsonAIHerdSpawnInfoNest jc)
	{
		// Nest entries carry their own nest ID, next health, level, spawn factor and unit cap.
		// They also carry both a herd attack event info and a nest defense event info, each built
		// as a fresh object.
		AIHerdSpawnInfoNest aIHerdSpawnInfoNest = new AIHerdSpawnInfoNest
		{
			ItemNestID = jc.ItemNestID,
			NextMaxHealth = jc.NextMaxHealth,
			Level = jc.Level,
			StartSpawnFactor = jc.StartSpawnFactor,
			MaxUnits = jc.MaxUnits,
			AIAnimalHerdAttackEventInfo = Convert(jc.AIAnimalHerdAttackEventInfo),
			AIAnimalNestDefenseEventInfo = Convert(jc.AIAnimalNestDefenseEventInfo)
		};
		ConvertBase(aIHerdSpawnInfoNest, jc);
		// Unit slots use the same Convert(JsonAIAnimalNestUnitSlot) as the nest create infos, so
		// herd nest entries and nest create infos read slots identically.
		foreach (JsonAIAnimalNestUnitSlot aIAnimalNestUnitSlot in jc.AIAnimalNestUnitSlots)
		{
			aIHerdSpawnInfoNest.AIAnimalNestUnitSlots.Add(Convert(aIAnimalNestUnitSlot));
		}
		return aIHerdSpawnInfoNest;
	}

	/// <summary>
	/// Plain copy of the quit timers and plant-destruction settings into a new object. It is used
	/// both by the shared entry ConvertBase and by the nest entry initializer.
	/// </summary>
	public static AIAnimalHerdAttackEventInfo Convert(JsonAIAnimalHerdAttackEventInfo j)
	{
		return new AIAnimalHerdAttackEventInfo
		{
			TimeQuitEventAttackDirect = j.TimeQuitEventAttackDirect,
			TimeQuitEventAttackPlants = j.TimeQuitEventAttackPlants,
			MinPlantsToDestroy = j.MinPlantsToDestroy,
			PlantsToDestroyFactor = j.PlantsToDestroyFactor
		};
	}

	/// <summary>
	/// Plain copy of the three evolve timings. Only the container-level ConvertBase uses it.
	/// </summary>
	public static AIEvolveInfo Convert(JsonAIEvolveInfo jc)
	{
		return new AIEvolveInfo
		{
			TimeEvolveNext = jc.TimeEvolveNext,
			TimeEvolveCheck = jc.TimeEvolveCheck,
			TimeEvolveAfterAttack = jc.TimeEvolveAfterAttack
		};
	}

	/// <summary>
	/// Reads aiattacks.json, which sits beside the nest files, and registers each converted attack
	/// container with AINpcCreateManager.
	/// </summary>
	private static void LoadJsonAIAttacks()
	{
		string path = CreatePath("ai/ainests/aiattacks.json");
		JsonAIAnimalAttackCreateInfoMainContainer jsonAIAnimalAttackCreateInfoMainContainer = LoadT<JsonAIAnimalAttackCreateInfoMainContainer>(path);
		foreach (JsonAIAnimalAttackCreateInfoContainer aIAnimalAttackCreateInfoContainer in jsonAIAnimalAttackCreateInfoMainContainer.AIAnimalAttackCreateInfoContainers)
		{
			AIAnimalAttackCreateInfoContainer aIAnimalAttackCreateInfoContainer2 = Convert(aIAnimalAttackCreateInfoContainer);
			AINpcCreateManager.LoadFromItemLoader(aIAnimalAttackCreateInfoContainer2);
			Log.Writeln("Loaded AIAnimalAttack: " + aIAnimalAttackCreateInfoContainer2.KeyThis);
		}
	}

	/// <summary>
	/// Builds a container from the JSON key plus one converted create info per JSON entry, keeping
	/// JSON order.
	/// </summary>
	public static AIAnimalAttackCreateInfoContainer Convert(JsonAIAnimalAttackCreateInfoContainer j)
	{
		AIAnimalAttackCreateInfoContainer aIAnimalAttackCreateInfoContainer = new AIAnimalAttackCreateInfoContainer();
		aIAnimalAttackCreateInfoContainer.KeyThis = j.KeyThis;
		foreach (JsonAIAnimalAttackCreateInfo aIAnimalAttackCreateInfo in j.AIAnimalAttackCreateInfos)
		{
			aIAnimalAttackCreateInfoContainer.AIAnimalAttackCreateInfos.Add(Convert(aIAnimalAttackCreateInfo));
		}
		return aIAnimalAttackCreateInfoContainer;
	}

	/// <summary>
	/// The wait-time and distance pairs for start, attack, defend, leave map, jump defend and jump
	/// attack are copied unchanged. Only the spawn slots need a nested conversion, and each becomes
	/// a new slot object.
	/// </summary>
	public static AIAnimalAttackCreateInfo Convert(JsonAIAnimalAttackCreateInfo j)
	{
		AIAnimalAttackCreateInfo aIAnimalAttackCreateInfo = new AIAnimalAttackCreateInfo();
		aIAnimalAttackCreateInfo.AITechKey = j.AITechKey;
		aIAnimalAttackCreateInfo.ItemCreatureID = j.ItemCreatureID;
		aIAnimalAttackCreateInfo.Level = j.Level;
		aIAnimalAttackCreateInfo.JobWaitTimeStart = j.JobWaitTimeStart;
		aIAnimalAttackCreateInfo.JobDistanceStart = j.JobDistanceStart;
		aIAnimalAttackCreateInfo.JobWaitTimeAttack = j.JobWaitTimeAttack;
		aIAnimalAttackCreateInfo.JobDistanceAttack = j.JobDistanceAttack;
		aIAnimalAttackCreateInfo.JobWaitTimeDefend = j.JobWaitTimeDefend;
		aIAnimalAttackCreateInfo.JobDistanceDefend = j.JobDistanceDefend;
		aIAnimalAttackCreateInfo.JobWaitTimeLeaveMap = j.JobWaitTimeLeaveMap;
		aIAnimalAttackCreateInfo.JobDistanceLeaveMap = j.JobDistanceLeaveMap;
		aIAnimalAttackCreateInfo.JobWaitTimeJobJumpDefend = j.JobWaitTimeJobJumpDefend;
		aIAnimalAttackCreateInfo.JobDistanceJumpDefend = j.JobDistanceJumpDefend;
		aIAnimalAttackCreateInfo.JobWaitTimeJobJumpAttack = j.JobWaitTimeJobJumpAttack;
		aIAnimalAttackCreateInfo.JobDistanceJumpAttack = j.JobDistanceJumpAttack;
		aIAnimalAttackCreateInfo.MinEquipmentPointsRequired = j.MinEquipmentPointsRequired;
		aIAnimalAttackCreateInfo.StartSpawnFactor = j.StartSpawnFactor;
		foreach (JsonAIAnimalAttackSpawnSlot aIAnimalAttackSpawnSlot in j.AIAnimalAttackSpawnSlots)
		{
			aIAnimalAttackCreateInfo.AIAnimalAttackSpawnSlots.Add(Convert(aIAnimalAttackSpawnSlot));
		}
		return aIAnimalAttackCreateInfo;
	}

	/// <summary>
	/// Slot scalars go in the initializer. Kill item infos are then appended through
	/// Convert(JsonAIAnimalKillItemInfo), which the defend slots share.
	/// </summary>
	public static AIAnimalAttackSpawnSlot Convert(JsonAIAnimalAttackSpawnSlot j)
	{
		AIAnimalAttackSpawnSlot aIAnimalAttackSpawnSlot = new AIAnimalAttackSpawnSlot
		{
			ItemCreatureID = j.ItemCreatureID,
			Probability = j.Probability,
			StayTimeAfterSpawn = j.StayTimeAfterSpawn,
			MaxUnits = j.MaxUnits
		};
		foreach (JsonAIAnimalKillItemInfo aIAnimalKillItemInfo in j.AIAnimalKillItemInfos)
		{
			aIAnimalAttackSpawnSlot.AIAnimalKillItemInfos.Add(Convert(aIAnimalKillItemInfo));
		}
		return aIAnimalAttackSpawnSlot;
	}

	/// <summary>
	/// Same flow as the attack loader, applied to aidefends.json: read, convert each container,
	/// register, log.
	/// </summary>
	private static void LoadJsonAIDefends()
	{
		string path = CreatePath("ai/ainests/aidefends.json");
		JsonAIDefendCreateInfoMainContainer jsonAIDefendCreateInfoMainContainer = LoadT<JsonAIDefendCreateInfoMainContainer>(path);
		foreach (JsonAIAnimalDefendCreateInfoContainer aIAnimalDefendCreateInfoContainer in jsonAIDefendCreateInfoMainContainer.AIAnimalDefendCreateInfoContainers)
		{
			AIAnimalDefendCreateInfoContainer aIAnimalDefendCreateInfoContainer2 = Convert(aIAnimalDefendCreateInfoContainer);
			AINpcCreateManager.LoadFromItemLoader(aIAnimalDefendCreateInfoContainer2);
			Log.Writeln("Loaded AIDefend: " + aIAnimalDefendCreateInfoContainer2.KeyThis);
		}
	}

	public static AIAnimalDefendCreateInfoContainer Convert(JsonAIAnimalDefendCreateInfoContainer j)
	{
		AIAnimalDefendCreateInfoContainer aIAnimalDefendCreateInfoContainer = new AIAnimalDefendCreateInfoContainer();
		aIAnimalDefendCreateInfoContainer.KeyThis = j.KeyThis;
		// The JSON list is named AIAnimalAnimalDefendCreateInfos, while the runtime list is
		// AIAnimalDefendCreateInfos. Renaming either side must keep this mapping intact.
		foreach (JsonAIAnimalDefendCreateInfo aIAnimalAnimalDefendCreateInfo in j.AIAnimalAnimalDefendCreateInfos)
		{
			aIAnimalDefendCreateInfoContainer.AIAnimalDefendCreateInfos.Add(Convert(aIAnimalAnimalDefendCreateInfo));
		}
		return aIAnimalDefendCreateInfoContainer;
	}

	/// <summary>
	/// Copies the same fields as the attack create info, plus TriggerRangeCutTree.
	/// </summary>
	public static AIAnimalDefendCreateInfo Convert(JsonAIAnimalDefendCreateInfo j)
	{
		AIAnimalDefendCreateInfo aIAnimalDefendCreateInfo = new AIAnimalDefendCreateInfo();
		aIAnimalDefendCreateInfo.AITechKey = j.AITechKey;
		aIAnimalDefendCreateInfo.ItemCreatureID = j.ItemCreatureID;
		aIAnimalDefendCreateInfo.Level = j.Level;
		aIAnimalDefendCreateInfo.JobWaitTimeStart = j.JobWaitTimeStart;
		aIAnimalDefendCreateInfo.JobDistanceStart = j.JobDistanceStart;
		aIAnimalDefendCreateInfo.JobWaitTimeAttack = j.JobWaitTimeAttack;
		aIAnimalDefendCreateInfo.JobDistanceAttack = j.JobDistanceAttack;
		aIAnimalDefendCreateInfo.JobWaitTimeDefend = j.JobWaitTimeDefend;
		aIAnimalDefendCreateInfo.JobDistanceDefend = j.JobDistanceDefend;
		aIAnimalDefendCreateInfo.JobWaitTimeLeaveMap = j.JobWaitTimeLeaveMap;
		aIAnimalDefendCreateInfo.JobDistanceLeaveMap = j.JobDistanceLeaveMap;
		aIAnimalDefendCreateInfo.JobWaitTimeJobJumpDefend = j.JobWaitTimeJobJumpDefend;
		aIAnimalDefendCreateInfo.JobDistanceJumpDefend = j.JobDistanceJumpDefend;
		aIAnimalDefendCreateInfo.JobWaitTimeJobJumpAttack = j.JobWaitTimeJobJumpAttack;
		aIAnimalDefendCreateInfo.JobDistanceJumpAttack = j.JobDistanceJumpAttack;
		aIAnimalDefendCreateInfo.MinEquipmentPointsRequired = j.MinEquipmentPointsRequired;
		aIAnimalDefendCreateInfo.StartSpawnFactor = j.StartSpawnFactor;
		aIAnimalDefendCreateInfo.TriggerRangeCutTree = j.TriggerRangeCutTree;
		// JSON slots of type JsonAIAnimalDefenSpawnSlot end up in AIAnimalDefendSpawnSlots.
		foreach (JsonAIAnimalDefenSpawnSlot aIAnimalDefenSpawnSlot in j.AIAnimalDefenSpawnSlots)
		{
			aIAnimalDefendCreateInfo.AIAnimalDefendSpawnSlots.Add(Convert(aIAnimalDefenSpawnSlot));
		}
		return aIAnimalDefendCreateInfo;
	}

	/// <summary>
	/// Same field set and kill item handling as the attack slot converter, but it produces a defend
	/// slot type.
	/// </summary>
	public static AIAnimalDefendSpawnSlot Convert(JsonAIAnimalDefenSpawnSlot j)
	{
		AIAnimalDefendSpawnSlot aIAnimalDefendSpawnSlot = new AIAnimalDefendSpawnSlot
		{
			ItemCreatureID = j.ItemCreatureID,
			Probability = j.Probability,
			StayTimeAfterSpawn = j.StayTimeAfterSpawn,
			MaxUnits = j.MaxUnits
		};
		foreach (JsonAIAnimalKillItemInfo aIAnimalKillItemInfo in j.AIAnimalKillItemInfos)
		{
			aIAnimalDefendSpawnSlot.AIAnimalKillItemInfos.Add(Convert(aIAnimalKillItemInfo));
		}
		return aIAnimalDefendSpawnSlot;
	}

	/// <summary>
	/// Copies probability, item ID and count. The item ID is kept as an ID and is not looked up
	/// here.
	/// </summary>
	public static AIAnimalKillItemInfo Convert(JsonAIAnimalKillItemInfo j)
	{
		AIAnimalKillItemInfo aIAnimalKillItemInfo = new AIAnimalKillItemInfo
		{
			Probability = j.Probability,
			ItemID = j.ItemID,
			ItemCount = j.ItemCount
		};
		return aIAnimalKillItemInfo;
	}

	/// <summary>
	/// Reads aiquests_animalinfos.json. After the key, the log line adds a space and the number of
	/// converted create infos; a container with three entries logs its key followed by " 3".
	/// </summary>
	private static void LoadJsonAIQuestsAnimalInfos()
	{
		string path = CreatePath("ai/aiquests/aiquests_animalinfos.json");
		JsonAIQuestCreateInfoMainContainer jsonAIQuestCreateInfoMainContainer = LoadT<JsonAIQuestCreateInfoMainContainer>(path);
		foreach (JsonAIAnimalQuestCreateInfoContainer aIAnimalQuestCreateInfoContainer in jsonAIQuestCreateInfoMainContainer.AIAnimalQuestCreateInfoContainers)
		{
			AIAnimalQuestCreateInfoContainer aIAnimalQuestCreateInfoContainer2 = Convert(aIAnimalQuestCreateInfoContainer);
			AINpcCreateManager.LoadFromItemLoader(aIAnimalQuestCreateInfoContainer2);
			Log.Writeln("Loaded AIAnimalQuest: " + aIAnimalQuestCreateInfoContainer2.KeyThis + " " + aIAnimalQuestCreateInfoContainer2.AIAnimalQuestCreateInfos.Count);
		}
	}

	public static AIAnimalQuestCreateInfoContainer Convert(JsonAIAnimalQuestCreateInfoContainer j)
	{
		AIAnimalQuestCreateInfoContainer aIAnimalQuestCreateInfoContainer = new AIAnimalQuestCreateInfoContainer();
		aIAnimalQuestCreateInfoContainer.KeyThis = j.KeyThis;
		foreach (JsonAIAnimalQuestCreateInfo aIAnimalQuestCreateInfo in j.AIAnimalQuestCreateInfos)
		{
			aIAnimalQuestCreateInfoContainer.AIAnimalQuestCreateInfos.Add(Convert(aIAnimalQuestCreateInfo));
		}
		return aIAnimalQuestCreateInfoContainer;
	}

	/// <summary>
	/// Quest create infos differ from attack and defend ones. They take a fixed EquipmentPoints
	/// value instead of MinEquipmentPointsRequired, carry a nest ID and a nest defense event info,
	/// and have no StartSpawnFactor or TriggerRangeCutTree.
	/// </summary>
	public static AIAnimalQuestCreateInfo Convert(JsonAIAnimalQuestCreateInfo j)
	{
		AIAnimalQuestCreateInfo aIAnimalQuestCreateInfo = new AIAnimalQuestCreateInfo();
		aIAnimalQuestCreateInfo.AITechKey = j.AITechKey;
		aIAnimalQuestCreateInfo.ItemCreatureID = j.ItemCreatureID;
		aIAnimalQuestCreateInfo.Level = j.Level;
		aIAnimalQuestCreateInfo.ItemNestID = j.ItemNestID;
		aIAnimalQuestCreateInfo.EquipmentPoints = j.EquipmentPoints;
		aIAnimalQuestCreateInfo.JobWaitTimeStart = j.JobWaitTimeStart;
		aIAnimalQuestCreateInfo.JobDistanceStart = j.JobDistanceStart;
		aIAnimalQuestCreateInfo.JobWaitTimeAttack = j.JobWaitTimeAttack;
		aIAnimalQuestCreateInfo.JobDistanceAttack = j.JobDistanceAttack;
		aIAnimalQuestCreateInfo.JobWaitTimeDefend = j.JobWaitTimeDefend;
		aIAnimalQuestCreateInfo.JobDistanceDefend = j.JobDistanceDefend;
		aIAnimalQuestCreateInfo.JobWaitTimeLeaveMap = j.JobWaitTimeLeaveMap;
		aIAnimalQuestCreateInfo.JobDistanceLeaveMap = j.JobDistanceLeaveMap;
		aIAnimalQuestCreateInfo.JobWaitTimeJobJumpDefend = j.JobWaitTimeJobJumpDefend;
		aIAnimalQuestCreateInfo.JobDistanceJumpDefend = j.JobDistanceJumpDefend;
		aIAnimalQuestCreateInfo.JobWaitTimeJobJumpAttack = j.JobWaitTimeJobJumpAttack;
		aIAnimalQuestCreateInfo.JobDistanceJumpAttack = j.JobDistanceJumpAttack;
		aIAnimalQuestCreateInfo.AIAnimalNestDefenseEventInfo = Convert(j.AIAnimalNestDefenseEventInfo);
		foreach (JsonAIAnimalQuestSpawnSlot aIAnimalQuestSpawnSlot in j.AIAnimalQuestSpawnSlots)
		{
			aIAnimalQuestCreateInfo.AIAnimalQuestSpawnSlots.Add(Convert(aIAnimalQuestSpawnSlot));
		}
		return aIAnimalQuestCreateInfo;
	}

	/// <summary>
	/// Quest slots copy only creature ID, probability and stay time. They have no MaxUnits and no
	/// kill item list, unlike attack and defend slots.
	/// </summary>
	public static AIAnimalQuestSpawnSlot Convert(JsonAIAnimalQuestSpawnSlot j)
	{
		AIAnimalQuestSpawnSlot aIAnimalQuestSpawnSlot = new AIAnimalQuestSpawnSlot
		{
			ItemCreatureID = j.ItemCreatureID,
			Probability = j.Probability,
			StayTimeAfterSpawn = j.StayTimeAfterSpawn
		};
		return aIAnimalQuestSpawnSlot;
	}

	/// <summary>
	/// Every nest container in the file is registered first, and only then are the create and
	/// reward infos printed for the key "ainest_flies". Because the prints come after the loop,
	/// every container from the file is already registered when they run.
	/// </summary>
	private static void LoadJsonAINests()
	{
		string path = CreatePath("ai/ainests/ainests.json");
		JsonAINestCreateInfoMainContainer jsonAINestCreateInfoMainContainer = LoadT<JsonAINestCreateInfoMainContainer>(path);
		foreach (JsonAIAnimalNestCreateInfoContainer aIAnimalNestCreateInfoContainer in jsonAINestCreateInfoMainContainer.AIAnimalNestCreateInfoContainers)
		{
			AIAnimalNestCreateInfoContainer aIAnimalNestCreateInfoContainer2 = Convert(aIAnimalNestCreateInfoContainer);
			AINpcCreateManager.LoadFromItemLoader(aIAnimalNestCreateInfoContainer2);
			Log.Writeln("Loaded AINest: " + aIAnimalNestCreateInfoContainer2.KeyThis);
		}
		AINpcCreateManager.PrintNestCreateInfos("ainest_flies");
		AINpcCreateManager.PrintNestRewardInfos("ainest_flies");
	}

	public static AIAnimalNestCreateInfoContainer Convert(JsonAIAnimalNestCreateInfoContainer j)
	{
		AIAnimalNestCreateInfoContainer aIAnimalNestCreateInfoContainer = new AIAnimalNestCreateInfoContainer();
		aIAnimalNestCreateInfoContainer.KeyThis = j.KeyThis;
		// Converted nest create infos are stored in the container's AINpcGroupCreateInfos list.
		foreach (JsonAIAnimalNestCreateInfo aIAnimalAnimalNestCreateInfo in j.AIAnimalAnimalNestCreateInfos)
		{
			aIAnimalNestCreateInfoContainer.AINpcGroupCreateInfos.Add(Convert(aIAnimalAnimalNestCreateInfo));
		}
		return aIAnimalNestCreateInfoContainer;
	}

	/// <summary>
	/// Nest settings are copied first, then unit slots, then the attack, defense and reward infos.
	/// If the reward conversion throws, this create info and its container are never registered,
	/// and neither is any later container in the file; containers registered earlier stay.
	/// </summary>
	public static AIAnimalNestCreateInfo Convert(JsonAIAnimalNestCreateInfo j)
	{
		AIAnimalNestCreateInfo aIAnimalNestCreateInfo = new AIAnimalNestCreateInfo();
		aIAnimalNestCreateInfo.AITechKey = j.AITechKey;
		aIAnimalNestCreateInfo.ItemCreatureID = j.ItemCreatureID;
		aIAnimalNestCreateInfo.ItemNestID = j.ItemNestID;
		aIAnimalNestCreateInfo.NextMaxHealth = j.NextMaxHealth;
		aIAnimalNestCreateInfo.Level = j.Level;
		aIAnimalNestCreateInfo.JobWaitTimeStart = j.JobWaitTimeStart;
		aIAnimalNestCreateInfo.JobDistanceStart = j.JobDistanceStart;
		// Nest create infos have their own nest wait time and distance pair and lack the leave-map
		// and jump pairs that the attack and defend infos carry.
		aIAnimalNestCreateInfo.JobWaitTimeNest = j.JobWaitTimeNest;
		aIAnimalNestCreateInfo.JobDistanceNest = j.JobDistanceNest;
		aIAnimalNestCreateInfo.JobWaitTimeAttack = j.JobWaitTimeAttack;
		aIAnimalNestCreateInfo.JobDistanceAttack = j.JobDistanceAttack;
		aIAnimalNestCreateInfo.JobWaitTimeDefend = j.JobWaitTimeDefend;
		aIAnimalNestCreateInfo.JobDistanceDefend = j.JobDistanceDefend;
		aIAnimalNestCreateInfo.MinEquipmentPointsRequired = j.MinEquipmentPointsRequired;
		aIAnimalNestCreateInfo.StartSpawnFactor = j.StartSpawnFactor;
		foreach (JsonAIAnimalNestUnitSlot aIAnimalNestUnitSlot in j.AIAnimalNestUnitSlots)
		{
			aIAnimalNestCreateInfo.AIAnimalNestUnitSlots.Add(Convert(aIAnimalNestUnitSlot));
		}
		aIAnimalNestCreateInfo.AIAnimalNestAttackEventInfo = Convert(j.AIAnimalNestAttackEventInfo);
		aIAnimalNestCreateInfo.AIAnimalNestDefenseEventInfo = Convert(j.AIAnimalNestDefenseEventInfo);
		aIAnimalNestCreateInfo.AIAnimalNestRewardInfo = Convert(j.AIAnimalNestRewardInfo);
		return aIAnimalNestCreateInfo;
	}

	/// <summary>
	/// Plain copy of spawn timing, unit limits, the three probability values, stay time and evolve
	/// level into a new slot.
	/// </summary>
	public static AIAnimalNestUnitSlot Convert(JsonAIAnimalNestUnitSlot j)
	{
		return new AIAnimalNestUnitSlot
		{
			TimeSpawn = j.TimeSpawn,
			ItemCreatureID = j.ItemCreatureID,
			MaxUnitsAllowed = j.MaxUnitsAllowed,
			Probability = j.Probability,
			ProbabilityDMU = j.ProbabilityDMU,
			ProbabilityDMD = j.ProbabilityDMD,
			StayTimeAfterSpawn = j.StayTimeAfterSpawn,
			MinUnits = j.MinUnits,
			EvolveLevel = j.EvolveLevel
		};
	}

	/// <summary>
	/// Plain copy of respawn timing, unit factors, minimum units and default-target probability.
	/// </summary>
	public static AIAnimalNestAttackEventInfo Convert(JsonAIAnimalNestAttackEventInfo j)
	{
		return new AIAnimalNestAttackEventInfo
		{
			TimeRespawn = j.TimeRespawn,
			FirstRespawnFactor = j.FirstRespawnFactor,
			RequiredUnitsFactor = j.RequiredUnitsFactor,
			AttackUnitsFactor = j.AttackUnitsFactor,
			MinUnits = j.MinUnits,
			ProbabilityAttackDefaultTarget = j.ProbabilityAttackDefaultTarget
		};
	}

	/// <summary>
	/// Plain copy of defense timings, damage trigger values, influence range and unit settings.
	/// Herd nest entries, quest create infos and nest create infos all use it.
	/// </summary>
	public static AIAnimalNestDefenseEventInfo Convert(JsonAIAnimalNestDefenseEventInfo j)
	{
		return new AIAnimalNestDefenseEventInfo
		{
			TimeDefendCheck = j.TimeDefendCheck,
			TimeWaitAfterEvent = j.TimeWaitAfterEvent,
			TimeQuitEvent = j.TimeQuitEvent,
			TimeDamageDealerSave = j.TimeDamageDealerSave,
			DamageTriggerThresHoldHealth = j.DamageTriggerThresHoldHealth,
			DamageTriggerDownSpeed = j.DamageTriggerDownSpeed,
			InfluenceRange = j.InfluenceRange,
			MinUnits = j.MinUnits,
			StayUnitsFactor = j.StayUnitsFactor
		};
	}

	/// <summary>
	/// The eight reward fields are assigned first and then checked as two groups of parallel lists.
	/// The info is returned only if both groups are consistent.
	/// </summary>
	public static AIAnimalNestRewardInfo Convert(JsonAIAnimalNestRewardInfo j)
	{
		AIAnimalNestRewardInfo aIAnimalNestRewardInfo = new AIAnimalNestRewardInfo();
		aIAnimalNestRewardInfo.CurrencyCount = j.CurrencyCount;
		aIAnimalNestRewardInfo.Counts = j.Counts;
		aIAnimalNestRewardInfo.CountProbabilites = j.CountProbabilites;
		aIAnimalNestRewardInfo.CountMultipliers = j.CountMultipliers;
		aIAnimalNestRewardInfo.ItemIDs = j.ItemIDs;
		aIAnimalNestRewardInfo.ItemCounts = j.ItemCounts;
		aIAnimalNestRewardInfo.ItemProbabilites = j.ItemProbabilites;
		aIAnimalNestRewardInfo.FluctuationValues = j.FluctuationValues;
		// Counts, CountMultipliers and CountProbabilites must have equal lengths. For example, 3
		// counts with only 2 multipliers throws.
		if (aIAnimalNestRewardInfo.Counts.Count != aIAnimalNestRewardInfo.CountMultipliers.Count || aIAnimalNestRewardInfo.Counts.Count != aIAnimalNestRewardInfo.CountProbabilites.Count)
		{
			throw new Exception("Cannot load nest reward");
		}
		// ItemIDs, ItemCounts, ItemProbabilites and FluctuationValues must all share one length.
		// For example, 4 IDs, 4 counts, 4 probabilities and 3 fluctuation values throws.
		if (aIAnimalNestRewardInfo.ItemIDs.Count != aIAnimalNestRewardInfo.ItemCounts.Count || aIAnimalNestRewardInfo.ItemIDs.Count != aIAnimalNestRewardInfo.ItemProbabilites.Count || aIAnimalNestRewardInfo.ItemIDs.Count != aIAnimalNestRewardInfo.FluctuationValues.Count)
		{
			// Nothing in this file catches the exception, so it ends the LoadJsonAINests loop at
			// the failing container.
			throw new Exception("Cannot load nest reward");
		}
		return aIAnimalNestRewardInfo;
	}

	/// <summary>
	/// Loads seven group component files in a fixed order. All seven are read into the same
	/// container type.
	/// </summary>
	private static void LoadJsonAIGroupContainers()
	{
		LoadJsonAIGroupContainersKey("ai/aigroups/aigroups_equipinfos.json");
		LoadJsonAIGroupContainersKey("ai/aigroups/aigroups_attackinfos.json");
		LoadJsonAIGroupContainersKey("ai/aigroups/aigroups_supplyinfos.json");
		LoadJsonAIGroupContainersKey("ai/aigroups/aigroups_clothesinfos.json");
		LoadJsonAIGroupContainersKey("ai/aigroups/aigroups_groupspawninfos.json");
		LoadJsonAIGroupContainersKey("ai/aigroups/aigroups_groupbehaviorinfos.json");
		LoadJsonAIGroupContainersKey("ai/aigroups/aigroups_groupinteractioninfos.json");
	}

	/// <summary>
	/// Every file is read as JsonAINpcGroupLoadInfoContainer regardless of its name, and the whole
	/// object is passed on.
	/// </summary>
	private static void LoadJsonAIGroupContainersKey(string loc)
	{
		string path = CreatePath(loc);
		JsonAINpcGroupLoadInfoContainer jsonAINpcGroupLoadInfoContainer = LoadT<JsonAINpcGroupLoadInfoContainer>(path);
		LoadJsonAIGroupContainersAll(jsonAINpcGroupLoadInfoContainer);
	}

	/// <summary>
	/// Scans all seven lists of the container whatever file it came from, so any info kind present
	/// in a file is registered, not only the one the file is named for. Within one file the order
	/// is equip, attack, supply bag, clothes, spawn, behavior, interaction. Each info is registered
	/// right after its conversion.
	/// </summary>
	private static void LoadJsonAIGroupContainersAll(JsonAINpcGroupLoadInfoContainer j)
	{
		foreach (JsonAINpcCreateEquipInfo aINpcCreateEquipInfo in j.AINpcCreateEquipInfos)
		{
			AINpcCreateEquipInfo aINpcCreateEquipInfo2 = Convert(aINpcCreateEquipInfo);
			AINpcCreateManager.LoadFromItemLoader(aINpcCreateEquipInfo2);
			Log.Writeln("Loaded AIGroup EquipInfo: " + aINpcCreateEquipInfo2.KeyThis);
		}
		foreach (JsonAINpcGroupAttackInfo aINpcCreateAttackInfo in j.AINpcCreateAttackInfos)
		{
			AINpcGroupAttackInfo aINpcGroupAttackInfo = Convert(aINpcCreateAttackInfo);
			AINpcCreateManager.LoadFromItemLoader(aINpcGroupAttackInfo);
			Log.Writeln("Loaded AIGroup AttackInfo: " + aINpcGroupAttackInfo.KeyThis);
		}
		foreach (JsonAINpcCreateSupplyBagInfo aINpcCreateSupplyBagInfo in j.AINpcCreateSupplyBagInfos)
		{
			AINpcCreateSupplyBagInfo aINpcCreateSupplyBagInfo2 = Convert(aINpcCreateSupplyBagInfo);
			AINpcCreateManager.LoadFromItemLoader(aINpcCreateSupplyBagInfo2);
			Log.Writeln("Loaded AIGroup SupplyInfo: " + aINpcCreateSupplyBagInfo2.KeyThis);
		}
		foreach (JsonAINpcCreateClothesInfo aINpcCreateClothesInfo in j.AINpcCreateClothesInfos)
		{
			AINpcCreateClothesInfo aINpcCreateClothesInfo2 = Convert(aINpcCreateClothesInfo);
			AINpcCreateManager.LoadFromItemLoader(aINpcCreateClothesInfo2);
			Log.Writeln("Loaded AIGroup ClothesInfo: " + aINpcCreateClothesInfo2.KeyThis);
		}
		foreach (JsonAINpcGroupSpawnInfo aINpcGroupSpawnInfo in j.AINpcGroupSpawnInfos)
		{
			AINpcGroupSpawnInfo aINpcGroupSpawnInfo2 = Convert(aINpcGroupSpawnInfo);
			AINpcCreateManager.LoadFromItemLoader(aINpcGroupSpawnInfo2);
			Log.Writeln("Loaded AIGroup GroupSpawnInfo: " + aINpcGroupSpawnInfo2.KeyThis);
		}
		foreach (JsonAINpcGroupBehaviorInfo aINpcGroupBehaviorInfo in j.AINpcGroupBehaviorInfos)
		{
			AINpcGroupBehaviorInfo aINpcGroupBehaviorInfo2 = Convert(aINpcGroupBehaviorInfo);
			AINpcCreateManager.LoadFromItemLoader(aINpcGroupBehaviorInfo2);
			Log.Writeln("Loaded AIGroup GroupBehaviorInfo: " + aINpcGroupBehaviorInfo2.KeyThis);
		}
		foreach (JsonAINpcGroupInteractionInfo aINpcGroupInteractionInfo in j.AINpcGroupInteractionInfos)
		{
			AINpcGroupInteractionInfo aINpcGroupInteractionInfo2 = Convert(aINpcGroupInteractionInfo);
			AINpcCreateManager.LoadFromItemLoader(aINpcGroupInteractionInfo2);
			Log.Writeln("Loaded AIGroup InteractionInfo : " + aINpcGroupInteractionInfo2.KeyThis);
		}
	}

	/// <summary>
	/// Reads aigroups.json and registers each converted group container with AINpcCreateManager,
	/// logging its key.
	/// </summary>
	private static void LoadJsonAIGroups()
	{
		string path = CreatePath("ai/aigroups/aigroups.json");
		JsonAINpcGroupCreateInfoMainContainer jsonAINpcGroupCreateInfoMainContainer = LoadT<JsonAINpcGroupCreateInfoMainContainer>(path);
		foreach (JsonAINpcGroupCreateInfoContainer aINpcGroupCreateInfoContainer in jsonAINpcGroupCreateInfoMainContainer.AINpcGroupCreateInfoContainers)
		{
			AINpcGroupCreateInfoContainer aINpcGroupCreateInfoContainer2 = Convert(aINpcGroupCreateInfoContainer);
			AINpcCreateManager.LoadFromItemLoader(aINpcGroupCreateInfoContainer2);
			Log.Writeln("Loaded AIGroups: " + aINpcGroupCreateInfoContainer2.KeyThis);
		}
	}

	/// <summary>
	/// Builds a container from the JSON key plus one converted group create info per entry, in JSON
	/// order.
	/// </summary>
	public static AINpcGroupCreateInfoContainer Convert(JsonAINpcGroupCreateInfoContainer j)
	{
		AINpcGroupCreateInfoContainer aINpcGroupCreateInfoContainer = new AINpcGroupCreateInfoContainer();
		aINpcGroupCreateInfoContainer.KeyThis = j.KeyThis;
		foreach (JsonAINpcGroupCreateInfo aINpcGroupCreateInfo in j.AINpcGroupCreateInfos)
		{
			aINpcGroupCreateInfoContainer.AINpcGroupCreateInfos.Add(Convert(aINpcGroupCreateInfo));
		}
		return aINpcGroupCreateInfoContainer;
	}

	/// <summary>
	/// Each nested value is built by its own Convert overload, chosen by the JSON type. For the
	/// spawn, behavior and interaction KS fields, those overloads copy only KeyInfo. The group
	/// therefore refers to those infos by key rather than holding them.
	/// </summary>
	public static AINpcGroupCreateInfo Convert(JsonAINpcGroupCreateInfo j)
	{
		AINpcGroupCreateInfo aINpcGroupCreateInfo = new AINpcGroupCreateInfo
		{
			AITechKey = j.AITechKey,
			WaitTimes = j.WaitTimes,
			WaitTimesCaptive = j.WaitTimesCaptive,
			AINpcGroupSpawnInfoKS = Convert(j.AINpcGroupSpawnInfoKS),
			AINpcGroupBehaviorInfoKS = Convert(j.AINpcGroupBehaviorInfoKS),
			AINpcGroupStatusInfo = Convert(j.AINpcGroupStatusInfo),
			AINpcGroupInteractionInfoKS = Convert(j.AINpcGroupInteractionInfoKS),
			AINpcCreateEquipInfoKS = Convert(j.AINpcCreateEquipInfoKS),
			AINpcCreateSEChanceInfo = Convert(j.AINpcCreateSEChanceInfo),
			AINpcCreateScheduleInfo = Convert(j.AINpcCreateScheduleInfo),
			AINpcCreateSupplyBagInfoKS = Convert(j.AINpcCreateSupplyBagInfoKS),
			AINpcCreateAttackInfoKS = Convert(j.AINpcCreateAttackInfoKS),
			AINpcCreateClothesInfoKS = Convert(j.AINpcCreateClothesInfoKS)
		};
		return aINpcGroupCreateInfo;
	}

	/// <summary>
	/// Copies only KeyInfo. The spawn info that the key names is not looked up here.
	/// </summary>
	public static AINpcGroupSpawnInfoKS Convert(JsonAINpcGroupSpawnInfoKS j)
	{
		AINpcGroupSpawnInfoKS aINpcGroupSpawnInfoKS = new AINpcGroupSpawnInfoKS();
		aINpcGroupSpawnInfoKS.KeyInfo = j.KeyInfo;
		return aINpcGroupSpawnInfoKS;
	}

	/// <summary>
	/// Holds the default member and trader ranges, the IsUseTVForCount flag with its three TV_
	/// counts, and two single-NPC create infos, one default and one captive. Both single-NPC infos
	/// are built by Convert(JsonAINpcSingleCreateInfo).
	/// </summary>
	public static AINpcGroupSpawnInfo Convert(JsonAINpcGroupSpawnInfo j)
	{
		return new AINpcGroupSpawnInfo
		{
			KeyThis = j.KeyThis,
			MembersRangeDefault = j.MembersRangeDefault,
			TradersRangeDefault = j.TradersRangeDefault,
			IsUseTVForCount = j.IsUseTVForCount,
			TV_AIPlayerNpcCount = j.TV_AIPlayerNpcCount,
			TV_MembersCount = j.TV_MembersCount,
			TV_TradersCount = j.TV_TradersCount,
			AINpcSingleCreateInfoDefault = Convert(j.AINpcSingleCreateInfoDefault),
			AINpcSingleCreateInfoCaptive = Convert(j.AINpcSingleCreateInfoCaptive)
		};
	}

	/// <summary>
	/// Numeric limits are copied in the initializer. Each excluded trait is then converted from its
	/// string key to a trait type through NpcTraitManager, so the runtime list holds trait types in
	/// JSON order.
	/// </summary>
	public static AINpcSingleCreateInfo Convert(JsonAINpcSingleCreateInfo j)
	{
		AINpcSingleCreateInfo aINpcSingleCreateInfo = new AINpcSingleCreateInfo
		{
			MaxSkillPoints = j.MaxSkillPoints,
			MaxPerSkill = j.MaxPerSkill,
			MaxTalent = j.MaxTalent,
			PeferCount = j.PeferCount
		};
		foreach (string item in j.TraitsExcluded)
		{
			aINpcSingleCreateInfo.TraitsExcluded.Add(NpcTraitManager.GetTraitTypeOfKey(item));
		}
		return aINpcSingleCreateInfo;
	}

	/// <summary>
	/// Copies only KeyInfo. The interaction info is referenced by key, not embedded.
	/// </summary>
	public static AINpcGroupInteractionInfoKS Convert(JsonAINpcGroupInteractionInfoKS j)
	{
		AINpcGroupInteractionInfoKS aINpcGroupInteractionInfoKS = new AINpcGroupInteractionInfoKS();
		aINpcGroupInteractionInfoKS.KeyInfo = j.KeyInfo;
		return aINpcGroupInteractionInfoKS;
	}

	/// <summary>
	/// Dialog keys and captive icons are copied directly, and the quest create selector is built by
	/// its own Convert overload.
	/// </summary>
	public static AINpcGroupInteractionInfo Convert(JsonAINpcGroupInteractionInfo j)
	{
		AINpcGroupInteractionInfo aINpcGroupInteractionInfo = new AINpcGroupInteractionInfo
		{
			KeyThis = j.KeyThis,
			AIDialogKeysMainPlayer = j.AIDialogKeysMainPlayer,
			AIDialogKeysOtherPlayer = j.AIDialogKeysOtherPlayer,
			AIDialogKeyDefault = j.AIDialogKeyDefault,
			AIDialogKeyCaptive = j.AIDialogKeyCaptive,
			TradeIconCaptive = j.TradeIconCaptive,
			InteractIconCaptive = j.InteractIconCaptive,
			AINpcGroupQuestCreateInfoKS = Convert(j.AINpcGroupQuestCreateInfoKS)
		};
		// Trader infos are converted by a static Convert on the JSON class itself, not by an
		// overload in this class.
		foreach (JsonAINpcGroupInteractionInfo.JsonAINpcGroupTraderInfo aINpcGroupTraderInfo in j.AINpcGroupTraderInfos)
		{
			aINpcGroupInteractionInfo.AINpcGroupTraderInfos.Add(JsonAINpcGroupInteractionInfo.Convert(aINpcGroupTraderInfo));
		}
		return aINpcGroupInteractionInfo;
	}

	/// <summary>
	/// Copies only KeyInfo. The behavior info is referenced by key, not embedded.
	/// </summary>
	public static AINpcGroupBehaviorInfoKS Convert(JsonAINpcGroupBehaviorInfoKS j)
	{
		AINpcGroupBehaviorInfoKS aINpcGroupBehaviorInfoKS = new AINpcGroupBehaviorInfoKS();
		aINpcGroupBehaviorInfoKS.KeyInfo = j.KeyInfo;
		return aINpcGroupBehaviorInfoKS;
	}

	/// <summary>
	/// Sleep flags, search radii and the SMIDs lists are copied as they are.
	/// </summary>
	public static AINpcGroupBehaviorInfo Convert(JsonAINpcGroupBehaviorInfo j)
	{
		AINpcGroupBehaviorInfo aINpcGroupBehaviorInfo = new AINpcGroupBehaviorInfo
		{
			KeyThis = j.KeyThis,
			IsSleepingInField = j.IsSleepingInField,
			IsSearchGuestBed = j.IsSearchGuestBed,
			SearchRadiusInField = j.SearchRadiusInField,
			SearchRadiusGuestBed = j.SearchRadiusGuestBed,
			SMIDsSleptOnGround = j.SMIDsSleptOnGround,
			SMIDsSleptInCheapBed = j.SMIDsSleptInCheapBed,
			SMIDsCaptiveTemporary = j.SMIDsCaptiveTemporary,
			SMIDsSleptInNormalBed = j.SMIDsSleptInNormalBed
		};
		// Excluded mood traits go through the same key-to-trait-type conversion as TraitsExcluded
		// in the single-NPC create info.
		foreach (string item in j.TraitTypesMoodExcluded)
		{
			aINpcGroupBehaviorInfo.TraitTypesMoodExcluded.Add(NpcTraitManager.GetTraitTypeOfKey(item));
		}
		return aINpcGroupBehaviorInfo;
	}
}
