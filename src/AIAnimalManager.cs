using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the AI controllers of the animals (herds, nests, defenders, quest animals and attack
/// waves), one list each, and the herd kinds read from the herd file. Looks controllers up by ID,
/// takes removed animals out of their controller (dropping a controller once it has no members
/// left) and gives animals their going-around animation in combat.
/// </summary>
public static class AIAnimalManager
{
	public static List<AIControllerBase> aiControllersAnimalHerd = new List<AIControllerBase>();

	public static List<AIControllerBase> aiControllersAnimalNest = new List<AIControllerBase>();

	public static List<AIControllerBase> aiControllersAnimalDefend = new List<AIControllerBase>();

	public static List<AIControllerBase> aiControllersAnimalQuest = new List<AIControllerBase>();

	public static List<AIControllerBase> aiControllersAnimalAttack = new List<AIControllerBase>();

	/// <summary>
	/// Herd kinds by key, and in the order they were loaded (default herds, then nests).
	/// </summary>
	private static Dictionary<string, AIHerdSpawnInfoContainer> aiHerdSpawnInfoContainers = new Dictionary<string, AIHerdSpawnInfoContainer>();

	private static List<AIHerdSpawnInfoContainerDefault> aiHerdSpawnInfoContainersDefault = new List<AIHerdSpawnInfoContainerDefault>();

	private static List<AIHerdSpawnInfoContainerNest> aiHerdSpawnInfoContainersNest = new List<AIHerdSpawnInfoContainerNest>();

	/// <summary>
	/// Blocks around the target a commanded animal may end on, and how long it waits there (s).
	/// </summary>
	private const int COMMAND_RANGE = 3;
	private const float COMMAND_WAIT_TIME = 20f;

	/// <summary>
	/// A herd kind from the herd file; a later one with the same key replaces the earlier one.
	/// </summary>
	public static void LoadAIHerdSpawnInfo(AIHerdSpawnInfoContainer aiHerdSpawnInfoContainer)
	{
		AIHerdSpawnInfoContainer old;
		if (aiHerdSpawnInfoContainers.TryGetValue(aiHerdSpawnInfoContainer.KeyThis, out old))
		{
			aiHerdSpawnInfoContainersDefault.Remove(old as AIHerdSpawnInfoContainerDefault);
			aiHerdSpawnInfoContainersNest.Remove(old as AIHerdSpawnInfoContainerNest);
		}
		aiHerdSpawnInfoContainers[aiHerdSpawnInfoContainer.KeyThis] = aiHerdSpawnInfoContainer;
		if (aiHerdSpawnInfoContainer is AIHerdSpawnInfoContainerDefault)
		{
			aiHerdSpawnInfoContainersDefault.Add((AIHerdSpawnInfoContainerDefault)aiHerdSpawnInfoContainer);
		}
		else if (aiHerdSpawnInfoContainer is AIHerdSpawnInfoContainerNest)
		{
			aiHerdSpawnInfoContainersNest.Add((AIHerdSpawnInfoContainerNest)aiHerdSpawnInfoContainer);
		}
	}

	private static IEnumerable<List<AIControllerBase>> AllLists()
	{
		yield return aiControllersAnimalHerd;
		yield return aiControllersAnimalNest;
		yield return aiControllersAnimalDefend;
		yield return aiControllersAnimalQuest;
		yield return aiControllersAnimalAttack;
	}

	/// <summary>
	/// Map area (in blocks) one herd lives on at the start of a new game.
	/// </summary>
	private const int START_AREA_PER_HERD = 48 * 48;

	/// <summary>
	/// New game: spreads herds over the map, one per START_AREA_PER_HERD blocks, each of a
	/// default herd kind picked by its SpawnValue. Runs as a coroutine of the terrain creation, one
	/// herd a frame; in a game of more players every machine runs it, all herds in one frame (no
	/// update of the host draws from the seeded generator between them), so the herds and their
	/// ids are the same everywhere.
	/// </summary>
	public static IEnumerator CreateAnimalsStart()
	{
		if (aiHerdSpawnInfoContainersDefault.Count == 0)
		{
			yield break;
		}
		TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
		int herdCount = Mathf.Max(1, terrainBlocks.GetLength(0) * terrainBlocks.GetLength(2) / START_AREA_PER_HERD);
		float sum = 0f;
		foreach (AIHerdSpawnInfoContainerDefault container in aiHerdSpawnInfoContainersDefault)
		{
			sum += Mathf.Max(0f, container.SpawnValue);
		}
		if (sum <= 0f)
		{
			yield break;
		}
		for (int i = 0; i < herdCount; i++)
		{
			float roll = TRandom.Random01() * sum;
			AIHerdSpawnInfoContainerDefault picked = aiHerdSpawnInfoContainersDefault[aiHerdSpawnInfoContainersDefault.Count - 1];
			foreach (AIHerdSpawnInfoContainerDefault container in aiHerdSpawnInfoContainersDefault)
			{
				roll -= Mathf.Max(0f, container.SpawnValue);
				if (roll <= 0f)
				{
					picked = container;
					break;
				}
			}
			TrySpawnAnimalHerdStartServer(picked);
			if (NTSettings.IsSinglePlayer())
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Spawns one start herd of the kind (a herd controller with its animals); lives beside the
	/// herd controllers in AIAnimalManager.3.cs; without that part no start herds are made.
	/// </summary>

	/// <summary>
	/// The animal controller with this ID if it is of type T, else null.
	/// </summary>
	public static T GetAIControllerAs<T>(int id) where T : AIControllerBase
	{
		if (id < 0)
		{
			return null;
		}
		foreach (List<AIControllerBase> list in AllLists())
		{
			foreach (AIControllerBase aiController in list)
			{
				if (aiController.ID == id)
				{
					return aiController as T;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Registers a controller in the list of its kind (by its type name).
	/// </summary>
	public static void AddAIController(AIControllerBase aiController)
	{
		List<AIControllerBase> list = GetListOf(aiController);
		if (list != null && !list.Contains(aiController))
		{
			list.Add(aiController);
		}
	}

	private static List<AIControllerBase> GetListOf(AIControllerBase aiController)
	{
		switch (aiController.GetType().Name)
		{
			case "AIControllerAnimalHerd":
				return aiControllersAnimalHerd;
			case "AIControllerAnimalNest":
				return aiControllersAnimalNest;
			case "AIControllerAnimalDefend":
				return aiControllersAnimalDefend;
			case "AIControllerAnimalQuest":
				return aiControllersAnimalQuest;
			case "AIControllerAnimalAttack":
				return aiControllersAnimalAttack;
		}
		return null;
	}

	/// <summary>
	/// An animal died or left: its controller forgets it, and a controller that has nothing left
	/// is destroyed and dropped from its list.
	/// </summary>
	public static void TryRemoveAnimal(Animal animal, long timeStamp, AINpcManager.DESPAWN_TYPE despawnType)
	{
		if (animal == null || animal.AIController == null)
		{
			return;
		}
		// The despawn type does not change what the controller does: died or left, the animal is
		// no longer a member.
		AIControllerBase aiController = animal.AIController;
		aiController.RemoveSomething(animal, timeStamp);
		animal.AIController = null;
		// Kept for what still looks the controller up after the death (loot, kill infos).
		animal.AIControllerIDAfterDied = aiController.ID;
		// Runs on every peer (the removal comes with the creature's destroy or death message), so
		// an empty controller is dropped everywhere at the same time.
		if (aiController.IsDestoyed())
		{
			aiController.Destroy(timeStamp);
			foreach (List<AIControllerBase> list in AllLists())
			{
				list.Remove(aiController);
			}
		}
	}

	/// <summary>
	/// Debug command: every living, movable animal of the kind walks to the block.
	/// </summary>
	public static void TryCommandAnimalGroupToPosition(int animalTypeID, Vector3Int position)
	{
		TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
		if (position.x < 0 || position.y < 0 || position.z < 0 || position.x >= terrainBlocks.GetLength(0) || position.y >= terrainBlocks.GetLength(1) || position.z >= terrainBlocks.GetLength(2))
		{
			return;
		}
		TerrainBlock terrainBlock = terrainBlocks[position.x, position.y, position.z];
		foreach (Animal animal in NpcManager.Animals)
		{
			if (animal.ItemCreature == null || animal.ItemCreature.PSIItem.ID != animalTypeID || animal.IsStatic() || !animal.AnimalStatusController.IsAlive())
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(animal, terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, GetAnimationGoingAroundCombatOfAnimal(animal), COMMAND_WAIT_TIME, COMMAND_RANGE, null);
			if (!jobSelectInfo.IsInvalid())
			{
				MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
			}
		}
	}

	/// <summary>
	/// The going-around animation an animal uses in combat, picked by the weights of its kind
	/// (its index in the going-around list, which the go-to job uses as its job type). 0 when the
	/// creature is no animal or its kind has none.
	/// </summary>
	public static byte GetAnimationGoingAroundCombatOfAnimal(Creature creature)
	{
		ItemAnimal itemAnimal = creature == null ? null : creature.ItemCreature as ItemAnimal;
		if (itemAnimal == null)
		{
			return 0;
		}
		List<PSIAnimalAnimationStateInfo> infos = itemAnimal.PSIAnimalAnimationInfo.PSIAnimalAnimationInfosGoingAroundCombat;
		if (infos.Count == 0)
		{
			return 0;
		}
		float sum = 0f;
		foreach (PSIAnimalAnimationStateInfo info in infos)
		{
			sum += Mathf.Max(0f, info.Probability);
		}
		float roll = TRandom.Random01() * sum;
		foreach (PSIAnimalAnimationStateInfo info in infos)
		{
			roll -= Mathf.Max(0f, info.Probability);
			if (roll <= 0f)
			{
				return (byte)info.Index;
			}
		}
		return (byte)infos[infos.Count - 1].Index;
	}

	// ---------------------------------------------------------------- nests (SERVER)
	// Made on the server only, like the other animal groups of the events.

	/// <summary>
	/// Upper bound of the animals one group spawn makes.
	/// </summary>
	private const int MAX_SPAWN_UNITS = 60;

	/// <summary>
	/// Equipment points of the target player for a spawn: the given ones, or (for 0) the player's
	/// equipment value times a factor drawn from the range.
	/// </summary>
	private static int GetEquipmentPointsServer(AIPlayer aiPlayerTarget, int equipmentPoints, Vector2 factor)
	{
		if (equipmentPoints > 0)
		{
			return equipmentPoints;
		}
		float f = factor.x <= 0f && factor.y <= 0f ? 1f : TRandom.Range(factor);
		return Mathf.Max(1, (int)(AIF.CaluclateEquipValueOfAIPlayer(aiPlayerTarget) * f));
	}

	/// <summary>
	/// Index of the create info for the points: the strongest one whose minimum is reached, else the
	/// weakest one; -1 for an empty list.
	/// </summary>
	private static int PickInfoIndexByPoints(List<int> minPoints, int points)
	{
		int best = -1;
		int weakest = -1;
		for (int i = 0; i < minPoints.Count; i++)
		{
			if (weakest < 0 || minPoints[i] < minPoints[weakest])
			{
				weakest = i;
			}
			if (minPoints[i] <= points && (best < 0 || minPoints[i] > minPoints[best]))
			{
				best = i;
			}
		}
		return best >= 0 ? best : weakest;
	}

	/// <summary>
	/// --- SERVER ---
	/// A nest of animals settling near the player: a nest kind of the animal itemCreatureID (0: any),
	/// picked by the player's equipment points, at the place where newcomers reach the colony (else
	/// a free animal spawn block). Every unit slot spawns between its MinUnits and its MaxUnitsAllowed
	/// times the start factor (the slot's chance, tuned by the difficulty, decides whether it goes
	/// above its minimum). No nest building is placed: the tree has no placement call for it, so
	/// the animals live around the nest block. Null when nothing could be spawned.
	/// </summary>
	public static AIControllerAnimalNest NTTrySpawnAnimalNestServer(int aiPlayerIDTarget, int itemCreatureID)
	{
		AIPlayer aiPlayerTarget = AIPlayerManager.GetAIPlayer(aiPlayerIDTarget);
		if (!NTSettings.IsServer() || aiPlayerTarget == null)
		{
			return null;
		}
		int points = GetEquipmentPointsServer(aiPlayerTarget, 0, AIDifficultyManager.DIFF_MODIFIER_AIEQUIPMENT_POINTS_NEST);

		List<AIAnimalNestCreateInfoContainer> containers = new List<AIAnimalNestCreateInfoContainer>();
		List<int> indices = new List<int>();
		List<int> minPoints = new List<int>();
		foreach (AIAnimalNestCreateInfoContainer container in AINpcCreateManager.AIAnimalNestCreateInfoContainers.Values)
		{
			for (int i = 0; i < container.AINpcGroupCreateInfos.Count; i++)
			{
				if (itemCreatureID > 0 && container.AINpcGroupCreateInfos[i].ItemCreatureID != itemCreatureID)
				{
					continue;
				}
				containers.Add(container);
				indices.Add(i);
				minPoints.Add(container.AINpcGroupCreateInfos[i].MinEquipmentPointsRequired);
			}
		}
		int pick = PickInfoIndexByPoints(minPoints, points);
		if (pick < 0)
		{
			return null;
		}
		AIAnimalNestCreateInfo info = containers[pick].AINpcGroupCreateInfos[indices[pick]];

		AIMF_Info aimf = AIMF.GetValidAIMapPointColonistSpawn(Settings.TPNL_DEFAULT, aiPlayerIDTarget);
		TerrainBlock terrainBlockNest = aimf == null ? null : aimf.TerrainBlockStart;
		if (terrainBlockNest == null)
		{
			terrainBlockNest = AIMapManager.GetValidTerrainBlockForAnimalSpawn(Settings.TPNL_DEFAULT);
		}
		terrainBlockNest = TF.GetWalkableTerrainBlockInYMinus(terrainBlockNest);
		if (terrainBlockNest == null)
		{
			return null;
		}

		long timeStamp = NTTimeManager.NTTimeGame;
		AIControllerAnimalNest aiController = new AIControllerAnimalNest();
		aiController.InitID(AIMainManager.GetNextAICONTROLLERID());
		aiController.Init(containers[pick], indices[pick], aiPlayerIDTarget, terrainBlockNest, timeStamp);

		List<TerrainBlock> terrainBlocks = TF.GetWalkableTerrainBlockInRadius(terrainBlockNest, RANGE_START_POSITIONS);
		terrainBlocks.Insert(0, terrainBlockNest);
		int spawned = 0;
		foreach (AIAnimalNestUnitSlot slot in info.AIAnimalNestUnitSlots)
		{
			ItemCreature itemCreature = ItemDataBase.GetItemByID<ItemCreature>(slot.ItemCreatureID);
			if (itemCreature == null)
			{
				continue;
			}
			int count = slot.MinUnits;
			float probability = AIDifficultyManager.GetDMProbability(slot.Probability, slot.ProbabilityDMU, slot.ProbabilityDMD, AIDifficultyManager.DIFF_MODIFIER_ANIMALNESTS_UNITS_PROBABILITY);
			if (TRandom.GetRandomCheck01(probability))
			{
				count = Mathf.Max(count, Mathf.RoundToInt(slot.MaxUnitsAllowed * TRandom.Range(info.StartSpawnFactor)));
			}
			count = Mathf.Min(count, Mathf.Max(slot.MaxUnitsAllowed, slot.MinUnits));
			for (int i = 0; i < count && spawned < MAX_SPAWN_UNITS; i++)
			{
				Animal animal = MainManager.NpcManager.CreateAnimal(itemCreature, terrainBlocks[spawned % terrainBlocks.Count], timeStamp);
				aiController.AddMember(animal);
				spawned++;
			}
		}
		if (spawned == 0)
		{
			return null;
		}
		AddAIController(aiController);
		return aiController;
	}

	/// <summary>
	/// Blocks around the start block the members of a group are spread over.
	/// </summary>
	private const int RANGE_START_POSITIONS = 3;

	/// <summary>
	/// Fills the start of a group spawn into aiis by its spawn position type: a map border block
	/// with a way to the target player's colony (TERRAINBLOCK_START, unless a start is already
	/// set), the target block itself (TERRAINBLOCK_TARGET), or the ground next to the first target
	/// building (AROUND_BUILDCOMPONENTS). aiis.TerrainBlocks then gets the start block and the
	/// walkable blocks around it, where the members are placed. False when no start is found.
	/// </summary>
	public static bool CreateStartPoisitonsByAIIS(AIPlayer aiPlayerThis, AIPlayer aiPlayerTarget, AIIS aiis)
	{
		if (aiis == null)
		{
			return false;
		}
		TerrainBlock terrainBlockStart = null;
		switch (aiis.SpawnPositionType)
		{
			case AIIS.SPAWN_POSITION_TYPE.TERRAINBLOCK_START:
				terrainBlockStart = aiis.TerrainBlockStart;
				if (terrainBlockStart == null && aiPlayerTarget != null)
				{
					AIMF_Info info = AIMF.GetValidAIMapPointColonistSpawn(Settings.TPNL_DEFAULT, aiPlayerTarget.OwnerID);
					if (info != null)
					{
						terrainBlockStart = info.TerrainBlockStart;
						if (aiis.TerrainBlockTarget == null)
						{
							aiis.TerrainBlockTarget = info.TerrainBlockTarget;
						}
					}
				}
				break;
			case AIIS.SPAWN_POSITION_TYPE.TERRAINBLOCK_TARGET:
				terrainBlockStart = aiis.TerrainBlockTarget;
				break;
			case AIIS.SPAWN_POSITION_TYPE.AROUND_BUILDCOMPONENTS:
				foreach (BuildComponent buildComponent in aiis.BuildComponentsTarget)
				{
					if (buildComponent != null && buildComponent.TerrainBlock != null)
					{
						List<TerrainBlock> around = TF.GetWalkableTerrainBlockInRadius(buildComponent.TerrainBlock, RANGE_START_POSITIONS);
						if (around.Count > 0)
						{
							terrainBlockStart = around[0];
							break;
						}
					}
				}
				break;
		}
		terrainBlockStart = TF.GetWalkableTerrainBlockInYMinus(terrainBlockStart);
		if (terrainBlockStart == null)
		{
			return false;
		}
		aiis.TerrainBlockStart = terrainBlockStart;
		if (aiis.TerrainBlockTarget == null)
		{
			aiis.TerrainBlockTarget = terrainBlockStart;
		}
		aiis.TerrainBlocks.Clear();
		aiis.TerrainBlocks.Add(terrainBlockStart);
		foreach (TerrainBlock terrainBlock in TF.GetWalkableTerrainBlockInRadius(terrainBlockStart, RANGE_START_POSITIONS))
		{
			if (!aiis.TerrainBlocks.Contains(terrainBlock) && !MainManager.TerrainBlockInfoDataBase.IsBlockedTerrainBlock(terrainBlock))
			{
				aiis.TerrainBlocks.Add(terrainBlock);
			}
		}
		return true;
	}

	/// <summary>
	/// Blocks around the herd's spawn block its animals are spread over.
	/// </summary>
	private const int RANGE_HERD_SPAWN = 3;

	/// <summary>
	/// One herd of the kind, at home at a free spawn block of the map. Its size is drawn
	/// from the start range of one of the kind's entries and kept within the entry's MaxUnits.
	/// </summary>
	static void TrySpawnAnimalHerdStartServer(AIHerdSpawnInfoContainerDefault container)
	{
		if (container == null || container.ItemCreature == null || container.AIHerdSpawnInfoDefaults.Count == 0)
		{
			return;
		}
		int aiInfoIndex = TRandom.Range(0, container.AIHerdSpawnInfoDefaults.Count);
		AIHerdSpawnInfoDefault spawnInfo = container.AIHerdSpawnInfoDefaults[aiInfoIndex];
		int count = TRandom.Range(spawnInfo.SpawnRangeStart, true);
		if (spawnInfo.MaxUnits > 0)
		{
			count = Mathf.Min(count, spawnInfo.MaxUnits);
		}
		TerrainBlock terrainBlockStart = AIMapManager.GetValidTerrainBlockForAnimalSpawn(Settings.TPNL_DEFAULT);
		if (count <= 0 || terrainBlockStart == null)
		{
			return;
		}
		List<TerrainBlock> terrainBlocks = TF.GetWalkableTerrainBlockInRadius(terrainBlockStart, RANGE_HERD_SPAWN);
		terrainBlocks.Insert(0, terrainBlockStart);
		long timeStamp = NTTimeManager.NTTimeGame;
		AIControllerAnimalHerd aiController = new AIControllerAnimalHerd();
		aiController.InitID(AIMainManager.GetNextAICONTROLLERID());
		aiController.Init(container, aiInfoIndex, container.ItemCreature as ItemAnimal, terrainBlockStart);
		for (int i = 0; i < count; i++)
		{
			TerrainBlock terrainBlock = terrainBlocks[i % terrainBlocks.Count];
			Animal animal = MainManager.NpcManager.CreateAnimal(container.ItemCreature, terrainBlock, timeStamp);
			aiController.AddMember(animal);
		}
		AddAIController(aiController);
	}

	/// <summary>
	/// --- SERVER ---
	/// Planned herd spawn of the AI timeline: while the map holds fewer herds than at the start of
	/// a game (one per START_AREA_PER_HERD blocks), a new herd of a default kind (picked by its
	/// SpawnValue) appears at a free spawn block.
	/// </summary>
	public static void TrySpawnAnimalHerdServer()
	{
		if (!NTSettings.IsServer() || aiHerdSpawnInfoContainersDefault.Count == 0)
		{
			return;
		}
		TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
		int maxHerds = Mathf.Max(1, terrainBlocks.GetLength(0) * terrainBlocks.GetLength(2) / START_AREA_PER_HERD);
		int herds = 0;
		foreach (AIControllerBase aiController in aiControllersAnimalHerd)
		{
			AIControllerAnimalHerd herd = aiController as AIControllerAnimalHerd;
			if (herd != null && !herd.IsDestoyed() && herd.Type == AIControllerAnimalHerd.TYPE.ATTACK)
			{
				herds++;
			}
		}
		if (herds >= maxHerds)
		{
			return;
		}
		float sum = 0f;
		foreach (AIHerdSpawnInfoContainerDefault container in aiHerdSpawnInfoContainersDefault)
		{
			sum += Mathf.Max(0f, container.SpawnValue);
		}
		if (sum <= 0f)
		{
			return;
		}
		float roll = TRandom.Random01() * sum;
		foreach (AIHerdSpawnInfoContainerDefault container in aiHerdSpawnInfoContainersDefault)
		{
			roll -= Mathf.Max(0f, container.SpawnValue);
			if (roll <= 0f)
			{
				NTSendAnimalHerdSpawnServer(container);
				return;
			}
		}
	}

	/// <summary>
	/// --- SERVER ---
	/// Spawns the herd from a new network seed and sends the spawn to the clients, which make the
	/// same herd with the server's ids.
	/// </summary>
	static void NTSendAnimalHerdSpawnServer(AIHerdSpawnInfoContainerDefault container)
	{
		NTS_AIAnimalHerdSpawn nts = new NTS_AIAnimalHerdSpawn
		{
			TimeStamp = NTTimeManager.NTTimeGame,
			Seed = TRandom.GetRandomSeedNetwork(),
			NTIdentiyIDInitCLIENT = NTIdentityManager.GetNTIdentityID_SERVER(),
			AIInfoKey = container.KeyThis
		};
		NTAIAnimalHerdSpawn(nts);
		NetworkAISpawnManager.SendAIAnimalHerdSpawnServer(nts);
	}

	public static void NTAIAnimalHerdSpawnClient(NTS_AIAnimalHerdSpawn nts)
	{
		// The identity counter is set before spawning so the animals get the server's ids.
		NTIdentityManager.SetNTIdentityID_CLIENT(nts.NTIdentiyIDInitCLIENT);
		NTAIAnimalHerdSpawn(nts);
	}

	private static void NTAIAnimalHerdSpawn(NTS_AIAnimalHerdSpawn nts)
	{
		// The seed is set before the spawn so the herd's kind entry, size and blocks come out
		// identical on server and client.
		TRandom.SetRandomSeedNetwork(nts.Seed);
		TrySpawnAnimalHerdStartServer(aiHerdSpawnInfoContainers[nts.AIInfoKey] as AIHerdSpawnInfoContainerDefault);
	}

	/// <summary>
	/// Plants one attacking animal of the herd destroys at most.
	/// </summary>
	private const int MAX_PLANTS_PER_ANIMAL = 4;

	/// <summary>
	/// --- SERVER ---
	/// Finds a plant-attack for the event: a plant a player seeded in one of its zones (picked at
	/// random) and the calm herd closest to it whose kind takes part in plant attacks. maxPlants
	/// grows with the herd's size. False when there is no such plant or herd.
	/// </summary>
	public static bool TryFindAnimalHerdPlantAttackServer(out AIControllerAnimalHerd aiController, out int aiPlayerIDTarget, out TerrainBlock terrainBlockTarget, out int maxPlants)
	{
		aiController = null;
		aiPlayerIDTarget = -1;
		terrainBlockTarget = null;
		maxPlants = 0;
		if (!NTSettings.IsServer())
		{
			return false;
		}
		List<TerrainPlant> plants = new List<TerrainPlant>();
		foreach (TerrainPlant terrainPlant in TerrainPlantManager.TerrainPlantsToUpdate)
		{
			if (terrainPlant != null && terrainPlant.IsSeededByPlayer && terrainPlant.TerrainZonePlantSlot != null && terrainPlant.TerrainBlock != null && AIPlayerManager.IsPlayer(terrainPlant.NTIdentity.OwnerID))
			{
				plants.Add(terrainPlant);
			}
		}
		if (plants.Count == 0)
		{
			return false;
		}
		TerrainPlant target = plants[TRandom.Range(0, plants.Count)];
		int bestDistance = int.MaxValue;
		foreach (AIControllerBase aiControllerBase in aiControllersAnimalHerd)
		{
			AIControllerAnimalHerd herd = aiControllerBase as AIControllerAnimalHerd;
			if (herd == null || herd.IsDestoyed() || herd.State != AIControllerAnimalHerd.STATE.DEFAULT || !IsPlantAttacker(herd.Creatures[0]))
			{
				continue;
			}
			TerrainBlock terrainBlockHerd = Creature.TryGetMoveControllerOfCreature(herd.Creatures[0]).GetCurrentTerrainBlock();
			if (terrainBlockHerd == null)
			{
				continue;
			}
			Vector3Int d = terrainBlockHerd.TerrainBlockIndex - target.TerrainBlock.TerrainBlockIndex;
			int distance = d.x * d.x + d.z * d.z;
			if (distance < bestDistance)
			{
				bestDistance = distance;
				aiController = herd;
			}
		}
		if (aiController == null)
		{
			return false;
		}
		aiPlayerIDTarget = target.NTIdentity.OwnerID;
		terrainBlockTarget = target.TerrainBlock;
		maxPlants = aiController.Creatures.Count * MAX_PLANTS_PER_ANIMAL;
		return true;
	}

	/// <summary>
	/// Whether the creature's kind is a herd kind marked as taking part in plant attacks.
	/// </summary>
	private static bool IsPlantAttacker(Creature creature)
	{
		if (creature == null)
		{
			return false;
		}
		foreach (AIHerdSpawnInfoContainer container in aiHerdSpawnInfoContainers.Values)
		{
			if (container.IsAnimalAttackPlantsEventMemeber && container.ItemCreature == creature.ItemCreature)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Blocks around the start block the animals of an event spawn are spread over.
	/// </summary>
	private const int RANGE_EVENT_SPAWN = 3;

	/// <summary>
	/// --- SERVER ---
	/// An animal raid on the player: the strongest raid kind the equipment points allow (any
	/// kind when they are 0), spawned at a map border block with a way to the player's colony,
	/// which the pack then heads for. Null when no kind fits or no way is found.
	/// </summary>
	public static AIControllerAnimalAttack NTTrySpawnAnimalAttackServer(int aiPlayerIDTarget, int equipmentPoints)
	{
		if (!NTSettings.IsServer())
		{
			return null;
		}
		AIAnimalAttackCreateInfoContainer container = null;
		int aiInfoIndex = -1;
		int best = int.MinValue;
		foreach (AIAnimalAttackCreateInfoContainer c in AINpcCreateManager.AIAnimalAttackCreateInfoContainers.Values)
		{
			for (int i = 0; i < c.AIAnimalAttackCreateInfos.Count; i++)
			{
				int min = c.AIAnimalAttackCreateInfos[i].MinEquipmentPointsRequired;
				if ((equipmentPoints <= 0 || min <= equipmentPoints) && min > best && c.AIAnimalAttackCreateInfos[i].AIAnimalAttackSpawnSlots.Count > 0)
				{
					best = min;
					container = c;
					aiInfoIndex = i;
				}
			}
		}
		AIMF_Info mapInfo = AIMF.GetValidAIMapPointColonistSpawn(Settings.TPNL_DEFAULT, aiPlayerIDTarget);
		if (container == null || mapInfo == null)
		{
			return null;
		}
		AIAnimalAttackCreateInfo info = container.AIAnimalAttackCreateInfos[aiInfoIndex];
		AIControllerAnimalAttack aiController = new AIControllerAnimalAttack();
		aiController.InitID(AIMainManager.GetNextAICONTROLLERID());
		aiController.Init(container, aiInfoIndex, aiPlayerIDTarget, mapInfo.TerrainBlockStart, mapInfo.TerrainBlockTarget);
		List<int> itemCreatureIDs = new List<int>();
		List<float> probabilities = new List<float>();
		List<int> maxUnits = new List<int>();
		foreach (AIAnimalAttackSpawnSlot slot in info.AIAnimalAttackSpawnSlots)
		{
			itemCreatureIDs.Add(slot.ItemCreatureID);
			probabilities.Add(slot.Probability);
			maxUnits.Add(slot.MaxUnits);
		}
		SpawnUnits(aiController, itemCreatureIDs, probabilities, maxUnits, info.StartSpawnFactor, mapInfo.TerrainBlockStart);
		AddAIController(aiController);
		return aiController;
	}

	/// <summary>
	/// --- SERVER ---
	/// Forest defenders against the player: the strongest defend kind the equipment points allow
	/// (any kind when they are 0), spawned at a map border block and sent to the given block (the
	/// player's colony when none is given). Null when no kind fits or no way is found.
	/// </summary>
	public static AIControllerAnimalDefend NTTrySpawnAnimalDefendServer(int aiPlayerIDTarget, int equipmentPoints, TerrainBlock terrainBlock)
	{
		if (!NTSettings.IsServer())
		{
			return null;
		}
		AIAnimalDefendCreateInfoContainer container = null;
		int aiInfoIndex = -1;
		int best = int.MinValue;
		foreach (AIAnimalDefendCreateInfoContainer c in AINpcCreateManager.AIAnimalDefendCreateInfoContainers.Values)
		{
			for (int i = 0; i < c.AIAnimalDefendCreateInfos.Count; i++)
			{
				int min = c.AIAnimalDefendCreateInfos[i].MinEquipmentPointsRequired;
				if ((equipmentPoints <= 0 || min <= equipmentPoints) && min > best && c.AIAnimalDefendCreateInfos[i].AIAnimalDefendSpawnSlots.Count > 0)
				{
					best = min;
					container = c;
					aiInfoIndex = i;
				}
			}
		}
		AIMF_Info mapInfo = AIMF.GetValidAIMapPointColonistSpawn(Settings.TPNL_DEFAULT, aiPlayerIDTarget);
		if (container == null || mapInfo == null)
		{
			return null;
		}
		TerrainBlock terrainBlockTarget = terrainBlock != null ? terrainBlock : mapInfo.TerrainBlockTarget;
		AIAnimalDefendCreateInfo info = container.AIAnimalDefendCreateInfos[aiInfoIndex];
		AIControllerAnimalDefend aiController = new AIControllerAnimalDefend();
		aiController.InitID(AIMainManager.GetNextAICONTROLLERID());
		aiController.Init(container, aiInfoIndex, aiPlayerIDTarget, mapInfo.TerrainBlockStart, terrainBlockTarget);
		List<int> itemCreatureIDs = new List<int>();
		List<float> probabilities = new List<float>();
		List<int> maxUnits = new List<int>();
		foreach (AIAnimalDefendSpawnSlot slot in info.AIAnimalDefendSpawnSlots)
		{
			itemCreatureIDs.Add(slot.ItemCreatureID);
			probabilities.Add(slot.Probability);
			maxUnits.Add(slot.MaxUnits);
		}
		SpawnUnits(aiController, itemCreatureIDs, probabilities, maxUnits, info.StartSpawnFactor, mapInfo.TerrainBlockStart);
		AddAIController(aiController);
		return aiController;
	}

	/// <summary>
	/// Spawns StartSpawnFactor (a min..max share) of the slot count as animals around the start
	/// block; each animal's kind is drawn by the slots' probabilities, a slot giving at most its
	/// MaxUnits. At least one animal is spawned.
	/// </summary>
	private static void SpawnUnits(AIControllerBase aiController, List<int> itemCreatureIDs, List<float> probabilities, List<int> maxUnits, Vector2 startSpawnFactor, TerrainBlock terrainBlockStart)
	{
		int count = Mathf.Max(1, Mathf.RoundToInt(itemCreatureIDs.Count * TRandom.Range(startSpawnFactor)));
		int[] spawned = new int[itemCreatureIDs.Count];
		List<TerrainBlock> terrainBlocks = TF.GetWalkableTerrainBlockInRadius(terrainBlockStart, RANGE_EVENT_SPAWN);
		terrainBlocks.Insert(0, terrainBlockStart);
		long timeStamp = NTTimeManager.NTTimeGame;
		for (int n = 0; n < count; n++)
		{
			float sum = 0f;
			for (int i = 0; i < itemCreatureIDs.Count; i++)
			{
				if (spawned[i] < maxUnits[i])
				{
					sum += Mathf.Max(0f, probabilities[i]);
				}
			}
			if (sum <= 0f)
			{
				return;
			}
			float roll = TRandom.Random01() * sum;
			int slot = -1;
			for (int i = 0; i < itemCreatureIDs.Count; i++)
			{
				if (spawned[i] >= maxUnits[i])
				{
					continue;
				}
				slot = i;
				roll -= Mathf.Max(0f, probabilities[i]);
				if (roll <= 0f)
				{
					break;
				}
			}
			ItemCreature itemCreature = ItemDataBase.GetItemByID<ItemCreature>(itemCreatureIDs[slot]);
			if (itemCreature == null)
			{
				spawned[slot] = maxUnits[slot];
				continue;
			}
			spawned[slot]++;
			Animal animal = MainManager.NpcManager.CreateAnimal(itemCreature, terrainBlocks[n % terrainBlocks.Count], timeStamp);
			aiController.AddMember(animal);
		}
	}
}
