using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// --- SERVER ---
/// AI action tools: the searches that give creatures their next fight job (a melee or ranged
/// attack on a target in view, a break-down attack, a hunt), the jumps of static (underground)
/// animals, doors in the way of a path, and the free-time jobs of colonists (entertainment,
/// market table). Every search returns whether it found and sent a job.
/// </summary>
public static class AIAT
{
	/// <summary>
	/// Blocks around a creature an area (AOE) melee swing reaches.
	/// </summary>
	private const float RANGE_MELEE_AOE = 2.5f;

	/// <summary>
	/// Wait (s) at a free-time spot and the range (blocks) of a free walk.
	/// </summary>
	private const float TIME_ENTERTAINMENT = 60f;
	private const int RANGE_ENTERTAINMENT_FREE = 12;
	private const int RANGE_ENTERTAINMENT_SPOT = 2;

	#region targets
	/// <summary>
	/// A target that can be attacked: not the creature itself, alive, not blocked and not in a
	/// jump.
	/// </summary>
	private static bool IsTargetValid(StatusController statusController, StatusController target)
	{
		return target != null && target != statusController && !target.IsDead() && !target.IsBlockedAll() && !target.IsInJump() && !target.IsDestroyed;
	}

	/// <summary>
	/// The valid targets the creature's view holds, closest first.
	/// </summary>
	private static List<StatusController> GetTargetsSorted(Creature creature)
	{
		List<StatusController> targets = new List<StatusController>();
		CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
		if (combatController == null || statusController == null)
		{
			return targets;
		}
		foreach (StatusController target in combatController.CombatViewController.StatusControllerTargets)
		{
			if (IsTargetValid(statusController, target))
			{
				targets.Add(target);
			}
		}
		targets.Sort((StatusController a, StatusController b) => CombatManager.GetStatusControllersSqrDistance(statusController, a).CompareTo(CombatManager.GetStatusControllersSqrDistance(statusController, b)));
		return targets;
	}

	private static bool TrySendMelee(JobSelectInfo jobSelectInfo)
	{
		if (jobSelectInfo == null || jobSelectInfo.IsInvalid() || jobSelectInfo.NTS == null)
		{
			return false;
		}
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit((NTS_CreatureJobCombatMeleeInit)jobSelectInfo.NTS);
		return true;
	}

	private static bool TrySendRange(JobSelectInfo jobSelectInfo)
	{
		if (jobSelectInfo == null || jobSelectInfo.IsInvalid() || (object)jobSelectInfo.NTS == null)
		{
			return false;
		}
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatRangeInit((NTS_NpcJobCombatRangeInit)jobSelectInfo.NTS);
		return true;
	}

	private static bool IsRangeAttacker(Creature creature)
	{
		CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
		return combatController != null && combatController.IsRangeAttack() && !CombatManager.CheckAmmoEmpty(creature);
	}
	#endregion

	#region combat searches
	/// <summary>
	/// A colonist's melee job lost its target: attack the closest other target in view.
	/// </summary>
	public static bool TrySearchNewTargetMeleeDirectNpcServer(Npc npc)
	{
		if (npc == null || NpcTraitManager.CheckTraitPacifist(npc))
		{
			return false;
		}
		return TrySearchNewTargetMeleeDirectServer(npc);
	}

	/// <summary>
	/// Melee attack on the closest target in view that a melee job can reach.
	/// </summary>
	public static bool TrySearchNewTargetMeleeDirectServer(Creature creature)
	{
		if (creature == null || creature.IsMeleeCombatStatic())
		{
			return false;
		}
		foreach (StatusController target in GetTargetsSorted(creature))
		{
			if (TrySendMelee(CreatureJobCombatMelee.CreateJobSelectInfoAI(creature, target)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Ranged attack on the closest target in view, for creatures that shoot and have ammo.
	/// </summary>
	public static bool TrySearchNewTargetRangeDirectServer(Creature creature)
	{
		if (creature == null || !IsRangeAttacker(creature))
		{
			return false;
		}
		foreach (StatusController target in GetTargetsSorted(creature))
		{
			if (TrySendRange(NpcJobCombatRange.CreateJobSelectInfoAI(creature, null, target)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A shooter stands on a block another creature walks to: it shoots its target on from
	/// another block within its range.
	/// </summary>
	public static bool TrySearchRangeJobGoAwayServer(Creature creature)
	{
		CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
		if (combatController == null || !combatController.IsInRangeCombat || !IsRangeAttacker(creature))
		{
			return false;
		}
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
		StatusController target = combatController.StatusControllerTarget;
		if (!IsTargetValid(statusController, target))
		{
			return false;
		}
		float viewRange = combatController.CombatViewController.ViewRange;
		TerrainBlock terrainBlockCurrent = Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock();
		TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionRange(creature, target, viewRange * 0.5f, viewRange);
		if (terrainBlock == null || terrainBlock == terrainBlockCurrent)
		{
			return false;
		}
		return TrySendRange(NpcJobCombatRange.CreateJobSelectInfoAI(creature, terrainBlock, target));
	}

	/// <summary>
	/// An area melee swing, when a target in view stands within reach of it.
	/// </summary>
	public static bool TrySearchMeleeAttackDirectAOEJobServer(Creature creature)
	{
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
		List<StatusController> targets = GetTargetsSorted(creature);
		if (statusController == null || targets.Count == 0 || CombatManager.GetStatusControllersDistance(statusController, targets[0]) > RANGE_MELEE_AOE)
		{
			return false;
		}
		return TrySendMelee(CreatureJobCombatMelee.CreateJobSelectInfoAOE(creature));
	}

	/// <summary>
	/// From a watch job: shoot when the creature can.
	/// </summary>
	public static bool TrySearchRangeJobFromWatchServer(Creature creature)
	{
		return TrySearchNewTargetRangeDirectServer(creature);
	}

	/// <summary>
	/// From a watch job: close in for melee.
	/// </summary>
	public static bool TrySearchMeleeJobFromWatchServer(Creature creature)
	{
		return TrySearchNewTargetMeleeDirectServer(creature);
	}

	/// <summary>
	/// The usual attack search: shooters shoot, everyone else (or a shooter with nothing to shoot
	/// at) fights melee.
	/// </summary>
	public static bool TrySearchAttackJobNormalServer(Creature creature)
	{
		if (creature == null)
		{
			return false;
		}
		if (IsRangeAttacker(creature) && TrySearchNewTargetRangeDirectServer(creature))
		{
			return true;
		}
		return TrySearchNewTargetMeleeDirectServer(creature);
	}

	/// <summary>
	/// A colonist in a mental break-down shoots at a target (a door in its way).
	/// </summary>
	public static bool TrySearchRangeAttackDirectJobBreakDownServer(Npc npc, TerrainBlock terrainBlockTargetMine, StatusController statusControllerTarget)
	{
		if (npc == null || !IsRangeAttacker(npc) || !IsTargetValid(npc.NpcStatusController, statusControllerTarget))
		{
			return false;
		}
		return TrySendRange(NpcJobCombatRange.CreateJobSelectInfoBreakDown(npc, statusControllerTarget));
	}

	/// <summary>
	/// A colonist in a mental break-down hits a target (a door in its way).
	/// </summary>
	public static bool TrySearchMeleeAttackDirectJobBreakDownServer(Npc npc, StatusController statusControllerTarget)
	{
		if (npc == null || !IsTargetValid(npc.NpcStatusController, statusControllerTarget))
		{
			return false;
		}
		return TrySendMelee(CreatureJobCombatMelee.CreateJobSelectInfoBreakDown(npc, statusControllerTarget));
	}

	/// <summary>
	/// A group member hunts a captive down by shooting.
	/// </summary>
	public static bool TryAttackRangeHuntDirectServer(Npc npc, Npc npcTarget)
	{
		if (npc == null || npcTarget == null || !IsRangeAttacker(npc))
		{
			return false;
		}
		return TrySendRange(NpcJobCombatRange.CreateJobSelectInfoHuntInstant(npc, npcTarget.NpcStatusController));
	}

	/// <summary>
	/// A group member hunts a captive down in melee.
	/// </summary>
	public static bool TryAttackMeleeHuntDirectServer(Npc npc, Npc npcTarget)
	{
		if (npc == null || npcTarget == null)
		{
			return false;
		}
		return TrySendMelee(CreatureJobCombatMelee.CreateJobSelectInfoHuntInstant(npc, npcTarget.NpcStatusController));
	}

	/// <summary>
	/// A creature was hurt: an AI creature that is not fighting yet turns to the attacker (puts
	/// it among its view targets, enters combat and searches an attack job).
	/// </summary>
	public static void AGCheckCreatureActionAfterSEServer(object referencedObject, object damageDealer)
	{
		Creature creature = referencedObject as Creature;
		if (!NTSettings.IsServer() || creature == null || creature.AIController == null)
		{
			return;
		}
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
		if (statusController == null || statusController.IsDead() || statusController.IsImmobilized())
		{
			return;
		}
		CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
		StatusController statusControllerDealer = GetStatusControllerOfObject(damageDealer);
		if (!IsTargetValid(statusController, statusControllerDealer) || statusControllerDealer.ReferencedObject == creature)
		{
			return;
		}
		if (!combatController.CombatViewController.StatusControllerTargets.Contains(statusControllerDealer))
		{
			combatController.CombatViewController.StatusControllerTargets.Add(statusControllerDealer);
		}
		if (combatController.IsInMeleeCombat || combatController.IsInRangeCombat || combatController.IsFleeing)
		{
			return;
		}
		if (!combatController.IsInCombatState)
		{
			CombatManager.SetCreatureInCombatState(creature, true);
		}
		TrySearchAttackJobNormalServer(creature);
	}

	private static StatusController GetStatusControllerOfObject(object o)
	{
		if (o is StatusController)
		{
			return (StatusController)o;
		}
		if (o is Creature)
		{
			return Creature.TryGetStatusControllerOfCreature(o);
		}
		if (o is BuildComponent)
		{
			return ((BuildComponent)o).BuildComponentStatusController;
		}
		return null;
	}
	#endregion

	#region static position (underground) animals
	/// <summary>
	/// An underground animal with a target in view wakes up: it enters combat and attacks, or
	/// (when it cannot reach) jumps next to the target.
	/// </summary>
	public static bool AIC_GENERAL_TryWakeUp(AIControllerBase aiController, Creature creature)
	{
		if (aiController == null || creature == null)
		{
			return false;
		}
		List<StatusController> targets = GetTargetsSorted(creature);
		if (targets.Count == 0)
		{
			return false;
		}
		CombatManager.SetCreatureInCombatState(creature, true);
		if (TrySearchAttackJobNormalServer(creature))
		{
			return true;
		}
		return creature.IsStatic() && AIC_GENERAL_SPM_JumpToTarget(targets[0].GetTerrainBlockOfStatusController(), creature, 1, 1, 5f, 25);
	}

	/// <summary>
	/// A static animal jumps (under the ground) to a free walkable block within rangeX/rangeZ of
	/// the target block; up to tries random blocks are tested. It then waits time seconds.
	/// </summary>
	public static bool AIC_GENERAL_SPM_JumpToTarget(TerrainBlock terrainBlockTarget, Creature creature, int rangeX, int rangeZ, float time, int tries)
	{
		Animal animal = creature as Animal;
		CreatureStaticPositionController csp = Creature.TryGetStaticPositionControllerOfCreature(creature);
		if (animal == null || csp == null || terrainBlockTarget == null || !csp.IsCanJump() || csp.IsInJump())
		{
			return false;
		}
		TerrainBlock terrainBlockCurrent = Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock();
		for (int i = 0; i < tries; i++)
		{
			int x = TRandom.Range(-rangeX, rangeX + 1);
			int z = TRandom.Range(-rangeZ, rangeZ + 1);
			TerrainBlock terrainBlock = TF.GetWalkableTerrainBlockInYMinus(TF.GetTerrainBlockAtIndex(terrainBlockTarget.TerrainBlockIndex + new Vector3Int(x, 0, z)));
			if (terrainBlock == null || terrainBlock == terrainBlockCurrent || !IsJumpTargetFree(csp, terrainBlock))
			{
				continue;
			}
			csp.NTJumpToPositionServer(terrainBlock, time);
			return true;
		}
		return false;
	}

	/// <summary>
	/// On landing the target is checked again: when it got blocked meanwhile, the closest free
	/// block around it is used, or the block the jump started from.
	/// </summary>
	public static TerrainBlock AIC_SMP_CheckTerrainBlockStillValidOnFinishJump(Animal animal, TerrainBlock terrainBlockTarget)
	{
		CreatureStaticPositionController csp = Creature.TryGetStaticPositionControllerOfCreature(animal);
		if (csp == null || terrainBlockTarget == null)
		{
			return terrainBlockTarget;
		}
		if (terrainBlockTarget.IsWalkable && IsJumpTargetFree(csp, terrainBlockTarget))
		{
			return terrainBlockTarget;
		}
		TerrainBlock best = null;
		float bestDistance = float.MaxValue;
		foreach (TerrainBlock terrainBlock in TF.GetWalkableTerrainBlockInRadius(terrainBlockTarget, 2))
		{
			if (!IsJumpTargetFree(csp, terrainBlock))
			{
				continue;
			}
			Vector3Int d = terrainBlock.TerrainBlockIndex - terrainBlockTarget.TerrainBlockIndex;
			float distance = d.x * d.x + d.y * d.y + d.z * d.z;
			if (distance < bestDistance)
			{
				bestDistance = distance;
				best = terrainBlock;
			}
		}
		return best != null ? best : csp.TerrainBlockCSP;
	}

	/// <summary>
	/// Free for a jump: not blocked, no other static animal on it, and no construction unless
	/// the animal breaks through them.
	/// </summary>
	private static bool IsJumpTargetFree(CreatureStaticPositionController csp, TerrainBlock terrainBlock)
	{
		if (terrainBlock == csp.TerrainBlockCSP)
		{
			return true;
		}
		if (MainManager.TerrainBlockInfoDataBase.IsBlockedTerrainBlock(terrainBlock) || MainManager.TerrainBlockInfoDataBase.GetEntryAsType<Animal>(terrainBlock) != null)
		{
			return false;
		}
		return csp.IsCanBreakThroughConstruction() || MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponent>(terrainBlock) == null;
	}
	#endregion

	#region doors
	/// <summary>
	/// The first door on the straight line between the two blocks (ground or the block above)
	/// that the path layers tpnl may not pass, or null.
	/// </summary>
	public static BuildComponent AIC_TryGetClosedDoorOnWay(TerrainBlock terrainBlockFrom, TerrainBlock terrainBlockTo, uint tpnl)
	{
		if (terrainBlockFrom == null || terrainBlockTo == null)
		{
			return null;
		}
		Vector3Int from = terrainBlockFrom.TerrainBlockIndex;
		Vector3Int to = terrainBlockTo.TerrainBlockIndex;
		int steps = Mathf.Max(Mathf.Abs(to.x - from.x), Mathf.Abs(to.z - from.z));
		for (int i = 0; i <= steps; i++)
		{
			float t = steps == 0 ? 0f : (float)i / steps;
			Vector3Int index = new Vector3Int(Mathf.RoundToInt(Mathf.Lerp(from.x, to.x, t)), Mathf.RoundToInt(Mathf.Lerp(from.y, to.y, t)), Mathf.RoundToInt(Mathf.Lerp(from.z, to.z, t)));
			TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(index);
			BuildComponentDoor door = GetClosedDoor(terrainBlock, tpnl);
			if (door == null && terrainBlock != null)
			{
				door = GetClosedDoor(TF.TerrainBlockTopBlock(terrainBlock), tpnl);
			}
			if (door != null)
			{
				return door;
			}
		}
		return null;
	}

	private static BuildComponentDoor GetClosedDoor(TerrainBlock terrainBlock, uint tpnl)
	{
		if (terrainBlock == null)
		{
			return null;
		}
		BuildComponentDoor door = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentDoor>(terrainBlock);
		return door != null && (door.TPNL & tpnl) == 0 ? door : null;
	}

	/// <summary>
	/// A group member whose way to its target is shut by a door attacks the door.
	/// </summary>
	public static bool AIC_NpcGroup_TryAttackDoorOnWay(Npc npc, TerrainBlock terrainBlockTarget)
	{
		if (npc == null || terrainBlockTarget == null)
		{
			return false;
		}
		BuildComponent door = AIC_TryGetClosedDoorOnWay(npc.NpcMoveController.GetCurrentTerrainBlock(), terrainBlockTarget, npc.NpcMoveController.TPNL);
		if (door == null)
		{
			return false;
		}
		if (IsRangeAttacker(npc) && TrySendRange(NpcJobCombatRange.CreateJobSelectInfoAI(npc, null, door.BuildComponentStatusController)))
		{
			return true;
		}
		return TrySendMelee(CreatureJobCombatMelee.CreateJobSelectInfoAI(npc, door.BuildComponentStatusController));
	}
	#endregion

	#region free time
	/// <summary>
	/// With the given chance, the colonist spends its free time at an entertainment component of
	/// the owner inside a room (the community room), picked at random.
	/// </summary>
	public static bool SearchEntertainmentJobCommunityRoom(Npc npc, int ownerID, float chance = 1f)
	{
		if (npc == null || !TRandom.GetRandomCheck01(chance))
		{
			return false;
		}
		List<BuildComponent> spots = new List<BuildComponent>();
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			if (buildComponent is BuildComponentEntertainment && buildComponent.NTIdentity.OwnerID == ownerID && buildComponent.TerrainBlock != null)
			{
				Room room = MainManager.BuildingManager.BuildRoomManager.TryGetRoomAtTerrainBlock(TF.TerrainBlockTopBlock(buildComponent.TerrainBlock));
				if (room != null && !room.IsOutDoor)
				{
					spots.Add(buildComponent);
				}
			}
		}
		TRandom.ShuffleListRandom(spots);
		foreach (BuildComponent buildComponent in spots)
		{
			float endRotation = -1f;
			TerrainBlock terrainBlock = buildComponent.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);
			if (terrainBlock != null && TrySendGoTo(npc, terrainBlock, RANGE_ENTERTAINMENT_SPOT))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With the given chance, the colonist strolls around freely: around itself in its own
	/// colony, or (a visitor) around a random building of the colony it visits.
	/// </summary>
	public static bool SearchEntertainmentJobFree(Npc npc, int ownerID, float chance = 1f)
	{
		if (npc == null || !TRandom.GetRandomCheck01(chance))
		{
			return false;
		}
		if (ownerID != npc.NTIdentity.OwnerID)
		{
			List<BuildComponent> buildComponents = new List<BuildComponent>();
			foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
			{
				if (buildComponent.NTIdentity.OwnerID == ownerID && buildComponent.TerrainBlock != null)
				{
					buildComponents.Add(buildComponent);
				}
			}
			if (buildComponents.Count > 0)
			{
				BuildComponent picked = buildComponents[TRandom.Range(0, buildComponents.Count)];
				return TrySendGoTo(npc, picked.TerrainBlock, RANGE_ENTERTAINMENT_FREE);
			}
		}
		JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(npc, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, (byte)CreatureJobGoToTerrainBlock.JOBTYPE_NPC.DEFAULT, TIME_ENTERTAINMENT, RANGE_ENTERTAINMENT_FREE, null);
		return TrySendGoTo(jobSelectInfo);
	}

	/// <summary>
	/// The colonist spends its free time in its own room (next to the bed it sleeps in).
	/// </summary>
	public static bool SearchEntertainmentJobOwnRoom(Npc npc)
	{
		if (npc == null)
		{
			return false;
		}
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			BuildComponentBed bed = buildComponent as BuildComponentBed;
			if (bed == null)
			{
				continue;
			}
			foreach (BedNpcSlot slot in bed.BedSlots)
			{
				if (slot.ReferencedNpc == npc)
				{
					TerrainBlock terrainBlock = bed.GetTerrainBlockAroundBed();
					return terrainBlock != null && TrySendGoTo(npc, terrainBlock, RANGE_ENTERTAINMENT_SPOT);
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A trader of the group takes an unmanned market table of the player it visits.
	/// </summary>
	public static bool SearchMarketTableJobForNpc(Npc npc, int aiPlayerIDTarget)
	{
		if (npc == null || !npc.NpcTradeController.IsSearchMarketTable)
		{
			return false;
		}
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			BuildComponentInteraction table = buildComponent as BuildComponentInteraction;
			if (table == null || table.NTIdentity.OwnerID != aiPlayerIDTarget || table.TProgressLockInteractionTrader.IsLocked())
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreatureJobInteract.CreateJobSelectInfoMarketTableTrader(npc, table, aiPlayerIDTarget);
			if (!jobSelectInfo.IsNull && !jobSelectInfo.IsInvalid())
			{
				MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobInteractInit((NTS_CreatureJobInteractInit)jobSelectInfo.NTS, false);
				return true;
			}
		}
		return false;
	}

	private static bool TrySendGoTo(Npc npc, TerrainBlock terrainBlock, int range)
	{
		return TrySendGoTo(CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(npc, terrainBlock, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, (byte)CreatureJobGoToTerrainBlock.JOBTYPE_NPC.DEFAULT, TIME_ENTERTAINMENT, range, null));
	}

	private static bool TrySendGoTo(JobSelectInfo jobSelectInfo)
	{
		if (jobSelectInfo == null || jobSelectInfo.IsInvalid() || jobSelectInfo.NTS == null)
		{
			return false;
		}
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
		return true;
	}
	#endregion

	/// <summary>
	/// Share of the health of the target's buildings a destruction raid sets out to destroy.
	/// </summary>
	private const float OBJECTIVE_DESTRUCTION_SHARE = 0.25f;

	/// <summary>
	/// Buildings (closest first) a raider checks for one it can reach.
	/// </summary>
	private const int MAX_BUILDCOMPONENTS_TO_CHECK = 8;

	/// <summary>
	/// Picks the raid's strategy by the attack info's weights: prepare DEFAULT or SIEGE; attack
	/// DEFAULT (destroy buildings, also the destruction weight) or ATTACK (revenge on the
	/// colonists). A type whose weights are all 0 keeps what it was.
	/// </summary>
	public static void AIC_CreateStrategyModifiersGroup(AINpcGroupAttackInfo attackInfo, ref AIControllerNpcAttack.PREPARE_TYPE prepareType, ref AIControllerNpcAttack.ATTACK_TYPE attackType)
	{
		if (attackInfo == null)
		{
			return;
		}
		float prepareDefault = Mathf.Max(0f, attackInfo.PrepareStrategyProbabilityDefault);
		float prepareSiege = Mathf.Max(0f, attackInfo.PrepareStrategyProbabilitySiege);
		if (prepareDefault + prepareSiege > 0f)
		{
			prepareType = TRandom.Random01() * (prepareDefault + prepareSiege) < prepareSiege ? AIControllerNpcAttack.PREPARE_TYPE.SIEGE : AIControllerNpcAttack.PREPARE_TYPE.DEFAULT;
		}
		// A siege needs something to build.
		if (prepareType == AIControllerNpcAttack.PREPARE_TYPE.SIEGE && attackInfo.ItemsBuildComponentStrategySiege.Count == 0)
		{
			prepareType = AIControllerNpcAttack.PREPARE_TYPE.DEFAULT;
		}
		float attackDefault = Mathf.Max(0f, attackInfo.AttackStrategyProbabilityDefault) + Mathf.Max(0f, attackInfo.AttackStrategyProbabilityDestruction);
		float attackRevenge = Mathf.Max(0f, attackInfo.AttackStrategyProbabilityRevenge);
		if (attackDefault + attackRevenge > 0f)
		{
			attackType = TRandom.Random01() * (attackDefault + attackRevenge) < attackRevenge ? AIControllerNpcAttack.ATTACK_TYPE.ATTACK : AIControllerNpcAttack.ATTACK_TYPE.DEFAULT;
		}
	}

	/// <summary>
	/// Destruction points a raid on the player aims for: a share of the health of the player's
	/// buildings (the raiders' damage to them counts, CombatManager's objective count), at least 1.
	/// </summary>
	public static float AIC_ObjectiveDestruction_TryCalculateDestructionValueServer(AIPlayer aiPlayerTarget)
	{
		if (aiPlayerTarget == null)
		{
			return 1f;
		}
		float count = 0f;
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			if (buildComponent.NTIdentity.OwnerID == aiPlayerTarget.OwnerID && buildComponent.BuildComponentStatusController != null)
			{
				count += buildComponent.BuildComponentStatusController.MaxHealth;
			}
		}
		return Mathf.Max(1f, (float)System.Math.Ceiling(count * OBJECTIVE_DESTRUCTION_SHARE));
	}

	/// <summary>
	/// A siege brings the materials of its siege buildings: they are dropped (owned by the
	/// raiding player) at the raid's start block.
	/// </summary>
	public static void AIC_PrepareSiege_TryCreateItems(AIPlayer aiPlayerThis, AINpcGroupAttackInfo attackInfo, TerrainBlock terrainBlockStart, long timeStamp)
	{
		if (aiPlayerThis == null || attackInfo == null || terrainBlockStart == null)
		{
			return;
		}
		List<ItemUnitResource> itemUnits = new List<ItemUnitResource>();
		foreach (ItemBuildComponent itemBuildComponent in attackInfo.ItemsBuildComponentStrategySiege)
		{
			if (itemBuildComponent == null)
			{
				continue;
			}
			foreach (PSIItemUnit psiItemUnit in itemBuildComponent.PSIBuildInfo.RequiredItemUnits)
			{
				ItemResource item = ItemDataBase.GetItemByID<ItemResource>(psiItemUnit.IDItem);
				if (item != null && psiItemUnit.Count > 0)
				{
					itemUnits.Add(ItemUnitResource.NewItemUnitResource(item, psiItemUnit.Count));
				}
			}
		}
		if (itemUnits.Count > 0)
		{
			ItemCreator.TrySpawnItemUnitServer(itemUnits, terrainBlockStart, aiPlayerThis.OwnerID);
		}
	}

	/// <summary>
	/// Blocks around the raid's target a siege building may be placed on.
	/// </summary>
	private const int RANGE_SIEGE_BLUEPRINT = 6;

	/// <summary>
	/// A siege raid places the blueprint of its siege building, owned by the raiding player, on the
	/// closest free spot around the target block, so that the raiders build it with the items
	/// they brought. Runs on every peer inside the seeded spawn, so the blueprint gets the same
	/// identity everywhere. Nothing is placed when no spot within RANGE_SIEGE_BLUEPRINT fits.
	/// </summary>
	public static void AIC_PrepareSiege_TryAddSiegeBluePrints(AIControllerNpcAttack aiControllerAttack, ItemBuildComponent itemBuildComponent, TerrainBlock terrainBlockTarget, long timeStamp)
	{
		if (aiControllerAttack == null || itemBuildComponent == null || terrainBlockTarget == null || itemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre == null)
		{
			return;
		}
		List<TerrainBlock> candidates = TF.GetWalkableTerrainBlockInRadius(terrainBlockTarget, RANGE_SIEGE_BLUEPRINT);
		candidates.Sort((TerrainBlock a, TerrainBlock b) => SqrDistance(a, terrainBlockTarget).CompareTo(SqrDistance(b, terrainBlockTarget)));
		BuildComponentBase.ROATATION_TYPE rotationType = BuildComponentBase.ROATATION_TYPE.DEG_0;
		foreach (TerrainBlock terrainBlock in candidates)
		{
			if (!IsSiteFree(itemBuildComponent, terrainBlock, rotationType))
			{
				continue;
			}
			List<TerrainBlock> footprint = new List<TerrainBlock>(BuildingManager.ModifiedTerrainBlocks);
			BuildingManager.ClearModifiedTerrainBlocks();
			GameObject gameObject = Object.Instantiate(itemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre, TF.GetTerrainBlockGlobalPosition(terrainBlock), Quaternion.identity);
			BuildComponentPre buildComponentPre = gameObject.GetComponent<BuildComponentPre>();
			if (buildComponentPre == null)
			{
				Object.Destroy(gameObject);
				return;
			}
			int ownerID = aiControllerAttack.AIPlayerThis == null ? -1 : aiControllerAttack.AIPlayerThis.OwnerID;
			buildComponentPre.ItemBuildComponent = itemBuildComponent;
			buildComponentPre.TerrainBlock = terrainBlock;
			buildComponentPre.RotationType = rotationType;
			buildComponentPre.NTIdentity = NTIdentityManager.CreateNEWNTIdentity(buildComponentPre, ownerID);
			buildComponentPre.Init();
			if (aiControllerAttack.AIPlayerThis != null)
			{
				buildComponentPre.SetPreMaterial(aiControllerAttack.AIPlayerThis);
			}
			foreach (TerrainBlock footprintBlock in footprint)
			{
				MainManager.TerrainBlockInfoDataBase.AddEntry(footprintBlock, buildComponentPre);
			}
			MainManager.BuildingManager.BuildPreManager.AddBuildComponentPre(buildComponentPre);
			return;
		}
	}

	/// <summary>
	/// Every block of the building's footprint at the origin exists and holds nothing.
	/// </summary>
	private static bool IsSiteFree(ItemBuildComponent itemBuildComponent, TerrainBlock terrainBlockOrigin, BuildComponentBase.ROATATION_TYPE rotationType)
	{
		BuildingManager.FillInModifiedTerrainBlocks(itemBuildComponent, terrainBlockOrigin, rotationType);
		if (BuildingManager.ModifiedTerrainBlocks.Count == 0)
		{
			return false;
		}
		foreach (TerrainBlock terrainBlock in BuildingManager.ModifiedTerrainBlocks)
		{
			if (terrainBlock == null || MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(terrainBlock))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A raider with nothing to fight attacks the closest building of the target players that it
	/// may attack (melee, or shooting when it can).
	/// </summary>
	public static bool AIC_All_GetBuildComponentToAttack(Npc npc, List<int> aiPlayerIDsTarget)
	{
		if (npc == null || aiPlayerIDsTarget == null || aiPlayerIDsTarget.Count == 0)
		{
			return false;
		}
		TerrainBlock terrainBlockNpc = npc.NpcMoveController.GetCurrentTerrainBlock();
		if (terrainBlockNpc == null)
		{
			return false;
		}
		List<BuildComponent> candidates = new List<BuildComponent>();
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			if (buildComponent.TerrainBlock == null || buildComponent.BuildComponentStatusController == null || buildComponent.BuildComponentStatusController.IsDestroyed)
			{
				continue;
			}
			if (!aiPlayerIDsTarget.Contains(buildComponent.NTIdentity.OwnerID) || !CombatManager.CheckAttackBuildComponentValid(buildComponent, npc.CreatureCombatController, npc.NTIdentity.OwnerID))
			{
				continue;
			}
			candidates.Add(buildComponent);
		}
		candidates.Sort((BuildComponent a, BuildComponent b) => SqrDistance(a.TerrainBlock, terrainBlockNpc).CompareTo(SqrDistance(b.TerrainBlock, terrainBlockNpc)));
		int checks = Mathf.Min(MAX_BUILDCOMPONENTS_TO_CHECK, candidates.Count);
		for (int i = 0; i < checks; i++)
		{
			StatusController target = candidates[i].BuildComponentStatusController;
			if (IsRangeAttacker(npc) && TrySendRange(NpcJobCombatRange.CreateJobSelectInfoAI(npc, null, target)))
			{
				return true;
			}
			if (TrySendMelee(CreatureJobCombatMelee.CreateJobSelectInfoAI(npc, target)))
			{
				return true;
			}
		}
		return false;
	}

	private static int SqrDistance(TerrainBlock a, TerrainBlock b)
	{
		Vector3Int d = a.TerrainBlockIndex - b.TerrainBlockIndex;
		return d.x * d.x + d.y * d.y + d.z * d.z;
	}
}
