/*
 * Keeps the global registries of NPCs and animals and runs their creation, loading, owner changes,
 * destruction and per-frame updates. Each creation path instantiates a prefab, gives it a network
 * identity and runs its init steps in a fixed order. It then adds the creature to the static Npcs
 * or Animals list, which Update, LateUpdate and the owner queries walk. NpcsMainPlayer holds the
 * subset owned by the main owner and is kept in step with the top UI panels by
 * TryAddMainOwnerPanels and TryRemoveMainOwnerPanels. The owner queries that build a result fill
 * one shared static list, so each such call overwrites the list an earlier call returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcManager : MonoBehaviour
{
	/// <summary>
	/// Customization is set up before the science item locks are registered.
	/// </summary>
	public void Init()
	{
		this.NpcCustomizationManager.Init();
		this.AddLockedCreatureItems();
	}

	/// <summary>
	/// For every animal item, each item ID in its lock info is registered as locked by science,
	/// with the DEFAULT lock type and 0. The foreach casts each Item to ItemAnimal, so any element
	/// of another type throws InvalidCastException.
	/// </summary>
	public void AddLockedCreatureItems()
	{
		List<Item> animalItemListSL = ItemDataBase.GetAnimalItemListSL();
		foreach (ItemAnimal itemAnimal in animalItemListSL)
		{
			foreach (int itemID in itemAnimal.PSICreatureLockInfo.ItemIDsLocked)
			{
				ItemExplorationManager.AddItemLockedByScience(ItemDataBase.GetItemByID(itemID), ItemExplorationManager.ITEM_LOCK_TYPE.DEFAULT, 0);
			}
		}
	}

	/// <summary>
	/// The loops tear creatures down without removing them from Npcs or Animals, so indices stay
	/// valid. The three lists are cleared only at the end. Unlike DestroyNpc and DestroyAnimal, no
	/// job checks, hunt cleanup or logging are done here.
	/// </summary>
	public static void DestroyAll()
	{
		for (int i = 0; i < NpcManager.Npcs.Count; i++)
		{
			NpcManager.DestroyAllNpc(NpcManager.Npcs[i]);
		}
		for (int j = 0; j < NpcManager.Animals.Count; j++)
		{
			NpcManager.DestroyAllAnimal(NpcManager.Animals[j]);
		}
		NpcManager.Npcs.Clear();
		NpcManager.NpcsMainPlayer.Clear();
		NpcManager.Animals.Clear();
	}

	/// <summary>
	/// Goes through MainManager.NpcManager because TryRemoveMainOwnerPanels is a private instance
	/// method. It only removes from NpcsMainPlayer, not from Npcs. IsDestroyed is set before
	/// DestroyImmediate, so anything reading the status controller during teardown sees the
	/// creature as destroyed.
	/// </summary>
	public static void DestroyAllNpc(Npc npc)
	{
		MainManager.NpcManager.TryRemoveMainOwnerPanels(npc);
		MainManager.UIManager.UIIconsOverviewPanel.DestroyUINpcNamePanel(npc);
		npc.NpcJobController.OnDestroyCreature();
		npc.NpcLookController.DestroyAll();
		npc.NpcItemUseController.DestroyAll();
		npc.NpcStatusController.IsDestroyed = true;
		UnityEngine.Object.DestroyImmediate(npc.gameObject);
	}

	/// <summary>
	/// Frees the animal's health panel and controllers before DestroyImmediate. It does not remove
	/// the animal from Animals; DestroyAll clears that list afterwards.
	/// </summary>
	public static void DestroyAllAnimal(Animal animal)
	{
		MainManager.UIManager.UIIconsOverviewPanel.DestroyUIIconHealthPanelScript(animal.UIIconHealthPanelScript);
		animal.AnimalJobController.OnDestroyCreature();
		animal.AnimalLookController.DestroyAll();
		animal.AnimalStatusController.IsDestroyed = true;
		UnityEngine.Object.DestroyImmediate(animal.gameObject);
	}

	public static void ResetTranparency()
	{
		foreach (Npc npc in NpcManager.Npcs)
		{
			npc.ResetTranparency();
		}
		foreach (Animal animal in NpcManager.Animals)
		{
			animal.ResetTranparency();
		}
	}

	/// <summary>
	/// Spawns the creature prefab under this manager's transform at the top middle of the terrain
	/// block. The identity is created with owner -1. isLoad skips InitAfterInit, and isDead skips
	/// the health panel, which leaves UIIconHealthPanelScript null.
	/// </summary>
	public Animal CreateAnimal(ItemCreature item, TerrainBlock terrainBlock, long timeStamp, bool isDead = false, bool isLoad = false)
	{
		GameObject prefabCreature = item.PSICreatureGenralInfo.PrefabCreature;
		Animal component = UnityEngine.Object.Instantiate<GameObject>(prefabCreature, base.transform).GetComponent<Animal>();
		// Fills NpcCreator.AnimalInitInfoDefault, which the pre-init call below reads, so this
		// must run first.
		this.NpcCreator.CreateRandomAnimalInitInfo(item);
		component.gameObject.name = item.PSIItem.Title;
		component.transform.position = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
		component.NTIdentity = NTIdentityManager.CreateNEWNTIdentity(component, -1);
		component.InitFromItem(item);
		component.ReInitFromAnimalInitInfoPreInit(this.NpcCreator.AnimalInitInfoDefault, timeStamp);
		component.Init(timeStamp);
		if (!isLoad)
		{
			component.AnimalStatusController.InitAfterInit(component.NTIdentity.OwnerID);
		}
		component.AnimalMoveController.ResetTPNL(2147483648U);
		// The animal is registered before SetNTInitCountOnCreate and before the health panel is
		// made, so Update already reaches it in the next frame.
		NpcManager.Animals.Add(component);
		component.SetNTInitCountOnCreate();
		component.AnimalAnimationContoller.SetFloatSpeed(NTTimeManager.SPEED_MODIFIER);
		if (!isDead)
		{
			component.UIIconHealthPanelScript = MainManager.UIManager.UIIconsOverviewPanel.CreateUIIconHealthPanelScript();
			component.UIIconHealthPanelScript.Init(component.AnimalStatusController, item.PSICreatureStatusInfo.PositionHealthPanel);
			component.UIIconHealthPanelScript.ReInitFromOwner(component.NTIdentity.OwnerID);
		}
		return component;
	}

	/// <summary>
	/// Recreates the animal with isLoad true and isDead taken from the saved status state. It then
	/// replaces the identity CreateAnimal made with the saved one. Because the owner may have
	/// changed, the init count and the health panel are set again after the swap.
	/// </summary>
	public Animal LoadAnimal(SaveAnimal save)
	{
		ItemCreature itemByID = ItemDataBase.GetItemByID<ItemCreature>(save.ItemID);
		Animal animal = this.CreateAnimal(itemByID, NTIdentityManager.GetObjectAs<TerrainBlock>(save.SaveNpcMoveController.TerrainBlockCurrent), NTTimeManager.NTTimeGame, save.SaveAnimalStatusController.State == StatusController.STATE.DEAD, true);
		animal.NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, animal);
		animal.AIControllerIDAfterDied = save.AIControllerIDAfterDied;
		animal.SetNTInitCountOnCreate();
		if (animal.UIIconHealthPanelScript != null)
		{
			animal.UIIconHealthPanelScript.ReInitFromOwner(animal.NTIdentity.OwnerID);
		}
		return animal;
	}

	/// <summary>
	/// Returns null for any creature that is not an Animal. Otherwise the owner ID, the move
	/// controller's TPNL (taken from the new owner's AI player) and the health panel are all
	/// switched, then the UI is refreshed.
	/// </summary>
	public static Animal ReAssignAnimalOwner(Creature creature, int ownerID)
	{
		Animal animal = creature as Animal;
		if (animal == null)
		{
			return animal;
		}
		animal.NTIdentity.ResetOwnerID(ownerID);
		animal.AnimalMoveController.ResetTPNL(AIPlayerManager.GetAIPlayer(ownerID).TPNL);
		if (animal.UIIconHealthPanelScript != null)
		{
			animal.UIIconHealthPanelScript.ReInitFromOwner(ownerID);
		}
		animal.UpdateUI();
		return animal;
	}

	/// <summary>
	/// Linear scan that returns the first animal whose current block is this one, or null if none
	/// is.
	/// </summary>
	public Animal CheckIfAnimalIsOnTerrainBlock(TerrainBlock terrainBlock)
	{
		foreach (Animal animal in NpcManager.Animals)
		{
			if (animal.AnimalMoveController.GetCurrentTerrainBlock() == terrainBlock)
			{
				return animal;
			}
		}
		return null;
	}

	/// <summary>
	/// Unlike DestroyAllAnimal, this removes the animal from Animals first and runs the job and
	/// hunt-job cleanup. That cleanup still gets the live animal because DestroyImmediate comes
	/// last.
	/// </summary>
	public void DestroyAnimal(Animal animal, long timeStamp)
	{
		NpcManager.Animals.Remove(animal);
		MainManager.UIManager.UIIconsOverviewPanel.DestroyUIIconHealthPanelScript(animal.UIIconHealthPanelScript);
		animal.AnimalJobController.OnDestroyCreature();
		animal.AnimalLookController.DestroyAll();
		animal.AnimalStatusController.IsDestroyed = true;
		NpcJobManager.CheckAllJobsBeforeDestroyCreature(animal, timeStamp);
		TerrainJobManager.TryDestroyTerrainJobHuntFromKill(animal);
		UnityEngine.Object.DestroyImmediate(animal.gameObject);
	}

	/// <summary>
	/// CreateRandomNpcInitInfoAI writes NpcCreator.NpcInitInfoDefault, which is then passed in as
	/// the init info, with rotation 0 and the AI player's owner.
	/// </summary>
	public Npc CreateNpcFromAIPlayer(AIPlayer aiPlayer, AIControllerBase aiController, TerrainBlock terrainBlock, long timeStamp)
	{
		this.NpcCreator.CreateRandomNpcInitInfoAI(aiPlayer);
		return this.CreateNpcDefault(this.NpcCreator.NpcInitInfoDefault, aiController, terrainBlock, 0f, aiPlayer.OwnerID, timeStamp);
	}

	/// <summary>
	/// Regenerates the creator's default info with -1, but builds the NPC from the caller's
	/// npcInitInfo and with no AI controller.
	/// </summary>
	public Npc CreateNpcOnStart(NpcInitInfo npcInitInfo, TerrainBlock terrainBlock, float rotation, int ownerID, long timeStamp)
	{
		this.NpcCreator.CreateRandomNpcInitInfo(-1);
		return this.CreateNpcDefault(npcInitInfo, null, terrainBlock, rotation, ownerID, timeStamp);
	}

	/// <summary>
	/// Sets StartPosition on the caller's npcInitInfo object. The order matters: the identity must
	/// exist before pre-init and TPNL; Init sits between pre-init and post-init; and RegisterNpc
	/// needs the owner so it can decide on main-owner panels. AIPlayerManager.GetAIPlayer(ownerID)
	/// is dereferenced, so the owner must resolve to an AI player.
	/// </summary>
	public Npc CreateNpcDefault(NpcInitInfo npcInitInfo, AIControllerBase aiController, TerrainBlock terrainBlock, float rotation, int ownerID, long timeStamp)
	{
		npcInitInfo.StartPosition = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
		Npc npc = this.CreateNpc();
		npc.AIController = aiController;
		npc.NTIdentity = NTIdentityManager.CreateNEWNTIdentity(npc, ownerID);
		npc.ReInitFromNpcInitInfoPreInit(npcInitInfo, timeStamp);
		npc.NpcMoveController.ResetTPNL(AIPlayerManager.GetAIPlayer(ownerID).TPNL);
		npc.Init(timeStamp);
		npc.ReInitFromNpcInitInfoPostInit(npcInitInfo, timeStamp);
		npc.NpcStatusController.InitAfterInit(ownerID);
		global::NpcCreator.CreateRecommendedJobSectionsForNpc(npc);
		Tools.SetAllLayers(npc.transform, Settings.LAYER_CREATURES);
		this.RegisterNpc(npc);
		// The current block is set and the move controller updated before the go-to job starts
		// from that block.
		npc.NpcMoveController.SetTerrainBlockCurrent(terrainBlock);
		npc.NpcMoveController.UpdateNpcMoveController();
		byte startState = 0;
		CreatureJobGoToTerrainBlock.InitStart(npc, terrainBlock, rotation, startState, CreatureJobGoToTerrainBlock.GET_RANDOM_START_DO_NOTHING_TIME());
		// Starts idle with a random phase from Random01, so NPCs spawned together do not animate
		// in lockstep.
		npc.NpcAnimationController.SetIdleAnimInstant(0, true, TRandom.Random01());
		npc.NpcAnimationController.SetFloatSpeed(NTTimeManager.SPEED_MODIFIER);
		// Trait, relation and schedule setup run last, once the NPC is registered and placed.
		npc.NpcMoveController.SetInstant();
		npc.SetNTInitCountOnCreate();
		NpcTraitManager.InitNpcOnStart(npc, timeStamp);
		NpcTraitManager.MakeNpcTraitActionOnDieOrSpawn(npc.NTIdentity.OwnerID, timeStamp);
		AIRelationShipManager.AddNpcRelations(npc, timeStamp);
		npc.UpdateSchedules();
		return npc;
	}

	/// <summary>
	/// Panels are removed while the identity still holds the old owner, because
	/// TryRemoveMainOwnerPanels tests IsMainOwner. They are re-added only after ResetOwnerID.
	/// Defence and trait checks then run for both the previous and the new owner, since both
	/// colonies change size.
	/// </summary>
	public Npc ReAssignNpcOwner(Npc npc, int ownerID, int randomSeed, long timeStamp)
	{
		int previousOwnerID = npc.NTIdentity.OwnerID;
		this.TryRemoveMainOwnerPanels(npc);
		npc.NTIdentity.ResetOwnerID(ownerID);
		npc.NpcMoveController.ResetTPNL(AIPlayerManager.GetAIPlayer(ownerID).TPNL);
		this.TryAddMainOwnerPanels(npc);
		MoodFunctions.CheckGlobalDefenceColonists(previousOwnerID, false);
		MoodFunctions.CheckGlobalDefenceColonists(npc.NTIdentity.OwnerID, false);
		NpcTraitManager.MakeNpcTraitActionOnDieOrSpawn(previousOwnerID, timeStamp);
		NpcTraitManager.MakeNpcTraitActionOnDieOrSpawn(npc.NTIdentity.OwnerID, timeStamp);
		NpcTraitManager.MakeNpcActionAfterReAssign(npc, timeStamp);
		if (ownerID == NTSettings.MAIN_OWNER_ID)
		{
			LogInfo.AddMsgLinkedPosition(LanguageManager.CreateMsg("ui_ingame_logmsg_colonist_joined", new LMColorMsg[]
			{
				new LMColorMsg(npc.CreatureControlInfo.GetFullName(), MainManager.Constants.COLOR_LM_GREEN)
			}), npc);
			// Inside this branch the last argument is always true.
			MoodIndicationManager.TryAddMoodIndicatorToNpc(npc, MoodIndicationManager.MI_TYPE.EXPECTATIONS_RAISED, ownerID == NTSettings.MAIN_OWNER_ID);
		}
		if (npc.UIIconNpcNamePanelScript != null)
		{
			npc.UIIconNpcNamePanelScript.ReInit(npc);
		}
		// Expectations are recomputed only for the new owner, using the caller's randomSeed.
		NpcExpectationManager.NTSetAllNpcExpectationInfos(ownerID, timeStamp, randomSeed, true);
		npc.UpdateUI();
		return npc;
	}

	/// <summary>
	/// Every NPC gets the ItemColonist with ID 10 as its creature item. The prefab is instantiated
	/// without a parent, unlike animals.
	/// </summary>
	private Npc CreateNpc()
	{
		ItemColonist itemByID = ItemDataBase.GetItemByID<ItemColonist>(10);
		GameObject prefabNpc = this.NpcCreator.PrefabNpc;
		Npc component = UnityEngine.Object.Instantiate<GameObject>(prefabNpc).GetComponent<Npc>();
		component.ItemCreature = itemByID;
		return component;
	}

	/// <summary>
	/// Rebuilds an NPC from its save. Unlike CreateNpcDefault, it runs Init(0L) and skips
	/// post-init, block placement, the start job, traits and relations. The saved identity is
	/// loaded before pre-init, so registration sees the saved owner.
	/// </summary>
	public Npc LoadNpc(SaveNpc saveNpc)
	{
		NpcInitInfo npcInitInfo = NpcInitInfo.Load(saveNpc.SaveNpcInitInfo);
		this.NpcCreator.CreateRandomNpcInitInfo(-1);
		Npc npc = this.CreateNpc();
		npc.NTIdentity = NTIdentityManager.LoadNTIdentiy(saveNpc.SaveNTIdentity, npc);
		npc.AIControllerIDAfterDied = saveNpc.AIControllerIDAfterDied;
		npc.ReInitFromNpcInitInfoPreInit(npcInitInfo, NTTimeManager.NTTimeGame);
		npc.Init(0L);
		Tools.SetAllLayers(npc.transform, Settings.LAYER_CREATURES);
		this.RegisterNpc(npc);
		npc.SetNTInitCountOnCreate();
		return npc;
	}

	/// <summary>
	/// Needs NTIdentity already set. The work-progress panel is taken from the newly created name
	/// panel, and main-owner panels and the defence check depend on the owner.
	/// </summary>
	private void RegisterNpc(Npc npc)
	{
		NpcManager.Npcs.Add(npc);
		UIIconNpcNamePanelScript uiiconNpcNamePanelScript = MainManager.UIManager.UIIconsOverviewPanel.CreateUINpcNamePanel(npc);
		uiiconNpcNamePanelScript.ReInit(npc);
		npc.UIIconNpcNamePanelScript = uiiconNpcNamePanelScript;
		npc.UIIconWorkProgressPanelScript = uiiconNpcNamePanelScript.UIIconWorkProgressPanelScript;
		this.TryAddMainOwnerPanels(npc);
		MoodFunctions.CheckGlobalDefenceColonists(npc.NTIdentity.OwnerID, false);
	}

	/// <summary>
	/// The status update is always applied, but the follow-up runs only when nts.Type is 2. The
	/// creature is not destroyed here. For an NPC, AI removal comes before the trait, expectation,
	/// mood and defence checks for its owner, and then the game-over check.
	/// </summary>
	public void SetCreatureMainStatusUpdate(Creature creature, NTS_CreatureStatusState nts)
	{
		creature.SetCreatureMainStatusUpdate(nts);
		if (nts.Type != 2)
		{
			return;
		}
		if (creature is Animal)
		{
			AIAnimalManager.TryRemoveAnimal((Animal)creature, nts.TimeStamp, AINpcManager.DESPAWN_TYPE.NULL);
		}
		if (creature is Npc)
		{
			AINpcManager.TryRemoveNpcFromAIController((Npc)creature, nts.TimeStamp);
			NpcTraitManager.MakeNpcTraitActionOnDieOrSpawn(creature.NTIdentity.OwnerID, nts.TimeStamp);
			NpcExpectationManager.MakeNpcExpectationActionOnDieOrSpawn(creature.NTIdentity.OwnerID, nts.TimeStamp);
			MoodFunctions.CheckNpcDied(creature, nts.TimeStamp);
			MoodFunctions.CheckGlobalDefenceColonists(creature.NTIdentity.OwnerID, false);
			AIEventManager.TryAddAIEventGamOverServer(creature.NTIdentity.OwnerID);
		}
	}

	/// <summary>
	/// Handles shared teardown, then branches by type. For an NPC, relations, traits, defence, AI
	/// removal, grave unlinking and relation removal all run while it is still in Npcs, before
	/// DestroyNpc removes it.
	/// </summary>
	public void DestroyCreature(Creature creature, long timeStamp, AINpcManager.DESPAWN_TYPE despawnType = AINpcManager.DESPAWN_TYPE.NULL)
	{
		creature.DestroyCreature();
		AIQuestManager.TryMakeCreatureDestroyAction(creature);
		if (creature is Npc)
		{
			AIRelationShipManager.TrySetReleationShipLoveOverOnDespawnBoth(creature as Npc, timeStamp, despawnType);
			NpcTraitManager.MakeNpcTraitActionOnDieOrSpawn(creature.NTIdentity.OwnerID, timeStamp);
			MoodFunctions.CheckGlobalDefenceColonists(creature.NTIdentity.OwnerID, false);
			AINpcManager.TryRemoveNpcFromAIController((Npc)creature, timeStamp);
			BuildComponentGrave.UnlinkOnDestroy((Npc)creature);
			AIRelationShipManager.RemoveNpcRelations((Npc)creature);
			this.DestroyNpc((Npc)creature, timeStamp);
		}
		else if (creature is Animal)
		{
			AIAnimalManager.TryRemoveAnimal((Animal)creature, timeStamp, despawnType);
			this.DestroyAnimal((Animal)creature, timeStamp);
		}
	}

	/// <summary>
	/// Removes the NPC from Npcs before panel and controller teardown. The name is logged before
	/// DestroyImmediate, while the object still exists.
	/// </summary>
	public void DestroyNpc(Npc npc, long timeStamp)
	{
		NpcManager.Npcs.Remove(npc);
		MainManager.UIManager.UIIconsOverviewPanel.DestroyUINpcNamePanel(npc);
		npc.NpcJobController.OnDestroyCreature();
		npc.NpcLookController.DestroyAll();
		npc.NpcItemUseController.DestroyAll();
		npc.NpcStatusController.IsDestroyed = true;
		this.TryRemoveMainOwnerPanels(npc);
		NpcJobManager.CheckAllJobsBeforeDestroyCreature(npc, timeStamp);
		Log.Writeln(Log.INFO, "Npc destroyed " + npc.CreatureControlInfo.GetFullName());
		UnityEngine.Object.DestroyImmediate(npc.gameObject);
	}

	/// <summary>
	/// Does nothing for NPCs not owned by the main owner. The tutorial check fires on every add
	/// once the scene is loaded and the main owner has at least 5 NPCs, for example when the 5th
	/// and again when the 6th is added.
	/// </summary>
	private void TryAddMainOwnerPanels(Npc npc)
	{
		if (npc.NTIdentity.IsMainOwner())
		{
			NpcManager.NpcsMainPlayer.Add(npc);
			npc.UITopNpcSectionMainPanelScript = MainManager.UIManager.UITopMainPanelScript.UITopWorkPanelScript.InitUITopWorkSlotPanelScript(npc);
			MainManager.UIManager.UINpcSelectionPanelScript.ReInitFromNpsChange(npc.NTIdentity.OwnerID);
			MainManager.UIManager.UITopMainPanelScript.UpdateTopNpcsInfoSlot();
			if (npc.UIIconNpcNamePanelScript != null)
			{
				npc.UIIconNpcNamePanelScript.ReInit(npc);
			}
			if (NTSettings.IS_SCENE_LOADED && NpcManager.NpcsMainPlayer.Count >= 5)
			{
				TutorialManager.CheckTutorialSectionTriggeredByFirstRoomOccupancy();
			}
		}
	}

	/// <summary>
	/// Mirror of TryAddMainOwnerPanels. It has to be called while the identity still reports the
	/// main owner.
	/// </summary>
	private void TryRemoveMainOwnerPanels(Npc npc)
	{
		if (npc.NTIdentity.IsMainOwner())
		{
			NpcManager.NpcsMainPlayer.Remove(npc);
			MainManager.UIManager.UITopMainPanelScript.UITopWorkPanelScript.RemoveNpc(npc);
			MainManager.UIManager.UINpcSelectionPanelScript.ReInitFromNpsChange(npc.NTIdentity.OwnerID);
			MainManager.UIManager.UITopMainPanelScript.UpdateTopNpcsInfoSlot();
		}
	}

	/// <summary>
	/// Returns the shared npcsOfOwner list, so a later query clears the result a caller is still
	/// holding.
	/// </summary>
	public static List<Npc> GetAllNpcsOfOwner(int ownerID)
	{
		NpcManager.npcsOfOwner.Clear();
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NTIdentity.OwnerID == ownerID)
			{
				NpcManager.npcsOfOwner.Add(npc);
			}
		}
		return NpcManager.npcsOfOwner;
	}

	/// <summary>
	/// A null bed falls back to the plain owner list. Otherwise it also adds NPCs of other owners
	/// who are in a love relationship with one of ownerID's NPCs, but only if the bed is a double
	/// bed.
	/// </summary>
	public static List<Npc> GetALlNpcsOfOwnerAndRelationShipInSameBed(int ownerID, BuildComponentBed bed)
	{
		if (bed == null)
		{
			return NpcManager.GetAllNpcsOfOwner(ownerID);
		}
		NpcManager.npcsOfOwner.Clear();
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NTIdentity.OwnerID == ownerID)
			{
				NpcManager.npcsOfOwner.Add(npc);
			}
			if (npc.NTIdentity.OwnerID != ownerID && npc.NpcRelationShipController.NpcRelationShipPartnerController.IsInLoveReleationShip() && npc.NpcRelationShipController.NpcRelationShipPartnerController.GetLoveReleationShipInfo().Npc.NTIdentity.OwnerID == ownerID && bed.IsDoubleBed())
			{
				NpcManager.npcsOfOwner.Add(npc);
			}
		}
		return NpcManager.npcsOfOwner;
	}

	/// <summary>
	/// First adds ownerID's own NPCs, then dead hostile or neutral NPCs whose linked item container
	/// belongs to ownerID. The list is then sorted by owner ID. List.Sort is unstable, so NPCs with
	/// the same owner may change order.
	/// </summary>
	public static List<Npc> GetAllNpcsOfOwnerHostileAndNeutralDead(int ownerID)
	{
		NpcManager.npcsOfOwner.Clear();
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NTIdentity.OwnerID == ownerID)
			{
				NpcManager.npcsOfOwner.Add(npc);
			}
		}
		using (List<Npc>.Enumerator enumerator = NpcManager.Npcs.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Npc npc2 = enumerator.Current;
				if ((AIPlayerManager.IsOwnerConnectionHostile(ownerID, npc2.NTIdentity.OwnerID) || AIPlayerManager.IsOwnerConnectionNeutral(ownerID, npc2.NTIdentity.OwnerID)) && npc2.NpcStatusController.IsDead() && npc2.NpcMoveController.MoveControllerAsItemInfo.LinkedItemContainer != null && npc2.NpcMoveController.MoveControllerAsItemInfo.LinkedItemContainer.NTIdentity.OwnerID == ownerID)
				{
					NpcManager.npcsOfOwner.Add(npc2);
				}
			}
		}
		NpcManager.npcsOfOwner.Sort((Npc x, Npc y) => x.NTIdentity.OwnerID.CompareTo(y.NTIdentity.OwnerID));
		return NpcManager.npcsOfOwner;
	}

	/// <summary>
	/// Includes dead-status filtering but no owner filter, so any owner whose diplomacy type toward
	/// ownerID matches is included.
	/// </summary>
	public static List<Npc> GetAllAliveNpcsOfDiplomacyType(int ownerID, AIPlayerManager.DIPLOMACY_TYPE diplomacyType)
	{
		NpcManager.npcsOfOwner.Clear();
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (!npc.NpcStatusController.IsDead() && AIPlayerManager.GetDiplomacyType(ownerID, npc.NTIdentity.OwnerID) == diplomacyType)
			{
				NpcManager.npcsOfOwner.Add(npc);
			}
		}
		return NpcManager.npcsOfOwner;
	}

	public static List<Npc> GetAllAliveNpcsOfOwner(int ownerID)
	{
		NpcManager.npcsOfOwner.Clear();
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NTIdentity.OwnerID == ownerID && !npc.NpcStatusController.IsDead())
			{
				NpcManager.npcsOfOwner.Add(npc);
			}
		}
		return NpcManager.npcsOfOwner;
	}

	public static List<Npc> GetAllAliveAndNotImmobilizedNpcsOfOwner(int ownerID)
	{
		NpcManager.npcsOfOwner.Clear();
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NTIdentity.OwnerID == ownerID && !npc.NpcStatusController.IsDead() && !npc.NpcStatusController.IsImmobilized())
			{
				NpcManager.npcsOfOwner.Add(npc);
			}
		}
		return NpcManager.npcsOfOwner;
	}

	/// <summary>
	/// A non-Npc gets the emptied shared list. For an AI owner, the live controller is used, or the
	/// one stored for after death. Group and attack controllers return their own Npcs list instead
	/// of the shared one.
	/// </summary>
	public static List<Npc> GetAllAliveNpcsOfOwnerGroup(Creature creature)
	{
		NpcManager.npcsOfOwner.Clear();
		Npc npc = creature as Npc;
		if (npc == null)
		{
			return NpcManager.npcsOfOwner;
		}
		if (AIPlayerManager.IsPlayer(npc.NTIdentity.OwnerID))
		{
			return NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID);
		}
		AIControllerBase aicontroller = npc.AIController;
		if (aicontroller == null)
		{
			aicontroller = AINpcManager.GetAIControllerAs<AIControllerBase>(npc.AIControllerIDAfterDied);
		}
		if (aicontroller is AIControllerNpcGroup)
		{
			return ((AIControllerNpcGroup)aicontroller).Npcs;
		}
		if (aicontroller is AIControllerNpcAttack)
		{
			return ((AIControllerNpcAttack)aicontroller).Npcs;
		}
		return NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID);
	}

	/// <summary>
	/// Snapshots both lists before updating, so creatures can be added or destroyed during their
	/// own update without breaking the enumeration. Nothing runs while the scene is exiting.
	/// </summary>
	public void Update()
	{
		if (NTSettings.IS_SCENE_EXIT)
		{
			return;
		}
		this.npcsToUpdate.Clear();
		foreach (Npc npc in NpcManager.Npcs)
		{
			this.npcsToUpdate.Add(npc);
		}
		foreach (Npc npc2 in this.npcsToUpdate)
		{
			if (NTSettings.IsServer())
			{
				npc2.UpdateCreatureServer();
			}
			else
			{
				npc2.UpdateCreatureClient();
			}
		}
		this.animalsToUpdate.Clear();
		foreach (Animal item in NpcManager.Animals)
		{
			this.animalsToUpdate.Add(item);
		}
		foreach (Animal animal in this.animalsToUpdate)
		{
			if (NTSettings.IsServer())
			{
				animal.UpdateCreatureServer();
			}
			else
			{
				animal.UpdateCreatureClient();
			}
		}
	}

	/// <summary>
	/// Enumerates Npcs and Animals directly, so a late update that adds or removes a creature would
	/// throw InvalidOperationException.
	/// </summary>
	public void LateUpdate()
	{
		if (NTSettings.IS_SCENE_EXIT)
		{
			return;
		}
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (NTSettings.IsServer())
			{
				npc.LateUpdateCreatureServer();
			}
			else
			{
				npc.LateUpdateCreatureClient();
			}
		}
		foreach (Animal animal in NpcManager.Animals)
		{
			if (NTSettings.IsServer())
			{
				animal.LateUpdateCreatureServer();
			}
			else
			{
				animal.LateUpdateCreatureClient();
			}
		}
	}

	public void SetAllSpeeds(float speed)
	{
		foreach (Npc npc in NpcManager.Npcs)
		{
			npc.SetAllSpeeds(speed);
		}
		foreach (Animal animal in NpcManager.Animals)
		{
			animal.SetAllSpeeds(speed);
		}
	}

	/// <summary>
	/// True when the owner has no NPCs, or only dead ones. It also overwrites the shared query
	/// list.
	/// </summary>
	public static bool AllNpcsDeadOf(int ownerID)
	{
		List<Npc> allAliveNpcsOfOwner = NpcManager.GetAllAliveNpcsOfOwner(ownerID);
		return allAliveNpcsOfOwner.Count == 0;
	}

	/// <summary>
	/// Checks NPCs only; animals on the block do not count.
	/// </summary>
	public bool IsTerrainPathTerrainBlocksBlockedByNpc(TerrainBlock terrainBlock)
	{
		foreach (Npc npc in NpcManager.Npcs)
		{
			TerrainBlock currentTerrainBlock = npc.NpcMoveController.GetCurrentTerrainBlock();
			if (currentTerrainBlock == terrainBlock)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns quietly if the identity does not resolve to an Npc. The GameObject name is rebuilt
	/// from the new full name, and any existing panels are re-initialized.
	/// </summary>
	public void TrySetNpcNameFromNTS(NTS_StateUpdateChangeName nts)
	{
		Npc objectOfType = NTIdentityManager.GetObjectOfType<Npc>(nts.NTIdentityID);
		if (objectOfType == null)
		{
			return;
		}
		objectOfType.CreatureControlInfo.FirstName = nts.FirstName;
		objectOfType.CreatureControlInfo.LastName = nts.LastName;
		objectOfType.gameObject.name = objectOfType.CreatureControlInfo.GetFullName();
		if (objectOfType.UITopNpcSectionMainPanelScript != null)
		{
			objectOfType.UITopNpcSectionMainPanelScript.ReInit(objectOfType);
		}
		if (objectOfType.UIIconNpcNamePanelScript != null)
		{
			objectOfType.UIIconNpcNamePanelScript.ReInit(objectOfType);
		}
		PlayerNpcController.TryReInitExistingCreatureS(objectOfType);
	}

	/// <summary>
	/// Ignores non-Npc objects and NPCs not owned by the main owner. The rename is applied locally
	/// first and then queued as a network state update under the NPC's identity ID.
	/// </summary>
	public void SendSetNewNpcName(object objectToRename, string firstname, string lastname)
	{
		if (!(objectToRename is Npc))
		{
			return;
		}
		Npc npc = (Npc)objectToRename;
		if (!npc.NTIdentity.IsMainOwner())
		{
			return;
		}
		NTS_StateUpdateChangeName nts_StateUpdateChangeName = new NTS_StateUpdateChangeName
		{
			NTIdentityID = npc.NTIdentity.ID,
			FirstName = firstname,
			LastName = lastname
		};
		this.TrySetNpcNameFromNTS(nts_StateUpdateChangeName);
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerChangeName.AddStateUpdate(npc.NTIdentity.ID, nts_StateUpdateChangeName);
	}

	[SerializeField]
	public NpcCreator NpcCreator;

	[SerializeField]
	public NpcCustomizationManager NpcCustomizationManager;

	/// <summary>
	/// Every spawned NPC; creation adds to it, and DestroyNpc and DestroyAll remove from it.
	/// </summary>
	public static List<Npc> Npcs = new List<Npc>();

	/// <summary>
	/// Subset of Npcs owned by the main owner, changed only through the main-owner panel methods
	/// and DestroyAll.
	/// </summary>
	public static List<Npc> NpcsMainPlayer = new List<Npc>();

	public static List<Animal> Animals = new List<Animal>();

	/// <summary>
	/// Shared result buffer that the owner queries clear and refill.
	/// </summary>
	private static List<Npc> npcsOfOwner = new List<Npc>();

	/// <summary>
	/// Per-frame snapshot of Npcs used only inside Update.
	/// </summary>
	private List<Npc> npcsToUpdate = new List<Npc>();

	private List<Animal> animalsToUpdate = new List<Animal>();
}
