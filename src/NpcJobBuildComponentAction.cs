using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist works at one target for a while: at a build component (craft, burn resources,
/// repair, switch its state, burn the remains in a grave, tear it down, build the space program,
/// entertain itself, equip or loot from it), at a tree (cut), at rock or blocks (mine) or at an
/// animal (butcher). The job walks to the work block, locks the target for the colonist, plays the
/// work effect of its type while it works and lets go of the target when it finishes; the target
/// itself books the work progress (the craft component, the terrain job, ...) and the job ends when
/// the target is done, gone or taken by someone else.
/// </summary>
public class NpcJobBuildComponentAction : CreatureJob
{
	/// <summary>
	/// What the colonist does at its target.
	/// </summary>
	public enum TYPE
	{
		CRAFT,
		RESOURCE_BURN,
		CUT_TREE,
		MINE_BLOCKS,
		CHANGE_STATE,
		GRAVE,
		REPAIR,
		DESTROY_BUILDCOMPONENT,
		SPACEPROGRAM_BUILD,
		ENTERTAINMENT,
		BUTCHER,
		BUTCHER_STATIC,
		EQUIP,
		LOOT,
		MAKE_RADIOCALL
	}

	/// <summary>
	/// How strictly a job select info is checked: NORMAL for the player's orders and the job search,
	/// IGNORE_LOCK when the colonist already holds the target (re-check of a running job).
	/// </summary>
	public enum CHECK_TYPE
	{
		NORMAL,
		IGNORE_LOCK
	}

	/// <summary>
	/// The action types grouped by who does the work: NPC is the type in which the colonist itself
	/// works the component (crafting at it), as BuildComponentCraft asks when it turns its model
	/// towards the worker.
	/// </summary>
	public enum PROGESSSTATE
	{
		GO_TO_TARGET,
		WORK,
		FINISHED
	}

	public TYPE Type;

	public PROGESSSTATE ProgressState;

	/// <summary>
	/// The build component worked at (any component type), or null for terrain and animal targets.
	/// </summary>
	public BuildComponent BuildComponent;

	/// <summary>
	/// The same component as BuildComponent when it is a craft component (CRAFT), else null.
	/// </summary>
	public BuildComponentCraft BuildComponentCraft;

	/// <summary>
	/// The same component as BuildComponent when it is a resource burner (RESOURCE_BURN), else null.
	/// </summary>
	public BuildComponentResourceBurner BuildComponentRB;

	public TerrainJobCutTree TerrainJobCutTree;

	public TerrainJobMineBlock TerrainJobMineBlocks;

	/// <summary>
	/// The animal butchered (BUTCHER, BUTCHER_STATIC), else null.
	/// </summary>
	public Animal AnimalTarget;

	public CHECK_TYPE CheckType;

	/// <summary>
	/// Item slot of the component taken from (EQUIP, LOOT), else -1.
	/// </summary>
	public int SlotIndex = -1;

	/// <summary>
	/// Game time (ms) at which work of a fixed length is done (GRAVE, DESTROY_BUILDCOMPONENT,
	/// ENTERTAINMENT, BUTCHER_STATIC, a space program build step).
	/// </summary>
	public long TimeStampWorkEnd;

	private static readonly Dictionary<TYPE, JobInfo> jobInfos = new Dictionary<TYPE, JobInfo>();

	/// <summary>
	/// Job info of a type: the job class and the work icon of the type.
	/// </summary>
	public static JobInfo GetJobInfo(TYPE type)
	{
		JobInfo jobInfo;
		if (!jobInfos.TryGetValue(type, out jobInfo))
		{
			jobInfo = new JobInfo
			{
				TypeJob = typeof(NpcJobBuildComponentAction),
				NpcJobIconType = GetIconType(type)
			};
			jobInfos[type] = jobInfo;
		}
		return jobInfo;
	}

	private static NpcJobManager.NPCJOB_ICONTYPE GetIconType(TYPE type)
	{
		switch (type)
		{
			case TYPE.CRAFT: return NpcJobManager.NPCJOB_ICONTYPE.CRAFT;
			case TYPE.RESOURCE_BURN: return NpcJobManager.NPCJOB_ICONTYPE.RESOURCE_BURN;
			case TYPE.CUT_TREE: return NpcJobManager.NPCJOB_ICONTYPE.FOREST;
			case TYPE.MINE_BLOCKS: return NpcJobManager.NPCJOB_ICONTYPE.MINER;
			case TYPE.CHANGE_STATE: return NpcJobManager.NPCJOB_ICONTYPE.CHANGE_STATE;
			case TYPE.GRAVE: return NpcJobManager.NPCJOB_ICONTYPE.GRAVE;
			case TYPE.REPAIR: return NpcJobManager.NPCJOB_ICONTYPE.REPAIR;
			case TYPE.DESTROY_BUILDCOMPONENT: return NpcJobManager.NPCJOB_ICONTYPE.DESTROY_BUILDCOMPONENT;
			case TYPE.SPACEPROGRAM_BUILD: return NpcJobManager.NPCJOB_ICONTYPE.SPACEPROGRAM_ENTER;
			case TYPE.ENTERTAINMENT: return NpcJobManager.NPCJOB_ICONTYPE.ENTERTAINMENT;
			case TYPE.BUTCHER: return NpcJobManager.NPCJOB_ICONTYPE.BUTCHER;
			case TYPE.BUTCHER_STATIC: return NpcJobManager.NPCJOB_ICONTYPE.BUTCHER_STATIC;
			case TYPE.EQUIP: return NpcJobManager.NPCJOB_ICONTYPE.EQUIP;
			case TYPE.LOOT: return NpcJobManager.NPCJOB_ICONTYPE.LOOT;
			case TYPE.MAKE_RADIOCALL: return NpcJobManager.NPCJOB_ICONTYPE.MAKE_RADIOCALL;
			default: return NpcJobManager.NPCJOB_ICONTYPE.NULL;
		}
	}

	/// <summary>
	/// Work effect the colonist plays at a target of the type.
	/// </summary>
	public static NpcEffectController.TYPE GetEffectType(TYPE type)
	{
		switch (type)
		{
			case TYPE.CRAFT: return NpcEffectController.TYPE.CRAFT;
			case TYPE.CUT_TREE: return NpcEffectController.TYPE.CUT_TREE;
			case TYPE.MINE_BLOCKS: return NpcEffectController.TYPE.MINE_BLOCK;
			case TYPE.CHANGE_STATE: return NpcEffectController.TYPE.SWITCH_STATE;
			case TYPE.REPAIR: return NpcEffectController.TYPE.BUILD;
			case TYPE.SPACEPROGRAM_BUILD: return NpcEffectController.TYPE.BUILD;
			case TYPE.DESTROY_BUILDCOMPONENT: return NpcEffectController.TYPE.DESTROY_BUILD;
			case TYPE.ENTERTAINMENT: return NpcEffectController.TYPE.ENTERTAINMENT;
			case TYPE.BUTCHER: return NpcEffectController.TYPE.BUTCHER;
			case TYPE.BUTCHER_STATIC: return NpcEffectController.TYPE.BUTCHER_STATIC;
			default: return NpcEffectController.TYPE.TABLE_DEFAULT;
		}
	}

	/// <summary>
	/// Starts the job from its NTS (on every machine): takes the target by its kind (a build
	/// component, a tree or rock through its terrain job, or an animal), locks it for the worker and
	/// sets the way to the work block.
	/// </summary>
	protected void ReInit(Creature creature, NTS_NpcJobBuildComponentActionInit nts)
	{
		this.Type = (TYPE)nts.Type;
		base.ReInit(creature, GetJobInfo(this.Type));
		this.CheckType = (CHECK_TYPE)nts.CheckType;
		this.SlotIndex = nts.SlotIndex;
		this.SetTarget(ResolveTarget(NTIdentityManager.GetObjectOfType<object>(nts.NTIdentityIDTarget)));
		// A tree or rock ordered for the first time is marked for the worker's owner.
		TerrainJobBase terrainJob = this.TerrainJobCutTree != null ? (TerrainJobBase)this.TerrainJobCutTree : this.TerrainJobMineBlocks;
		if (terrainJob != null && terrainJob.NTIdentity.OwnerID == -1)
		{
			terrainJob.NTIdentity.ResetOwnerID(creature.NTIdentity.OwnerID);
		}
		this.SetTargetLocked(true);
		base.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
		this.ProgressState = PROGESSSTATE.GO_TO_TARGET;
	}

	private void SetTarget(object target)
	{
		this.BuildComponent = target as BuildComponent;
		this.BuildComponentCraft = target as BuildComponentCraft;
		this.BuildComponentRB = target as BuildComponentResourceBurner;
		this.TerrainJobCutTree = target as TerrainJobCutTree;
		this.TerrainJobMineBlocks = target as TerrainJobMineBlock;
		this.AnimalTarget = target as Animal;
	}

	/// <summary>
	/// Locks (or frees) the target for this colonist: the build component's or terrain job's lock.
	/// </summary>
	private void SetTargetLocked(bool isLock)
	{
		int ownerID = this.CurrentCreature.NTIdentity.OwnerID;
		if (this.BuildComponent != null)
		{
			this.BuildComponent.SetLockedNT(this.CurrentCreature, isLock, ownerID);
		}
		if (this.TerrainJobCutTree != null)
		{
			this.TerrainJobCutTree.SetLockedNT(this.CurrentCreature, isLock, ownerID);
		}
		if (this.TerrainJobMineBlocks != null)
		{
			this.TerrainJobMineBlocks.SetLockedNT(this.CurrentCreature, isLock, ownerID);
		}
	}

	/// <summary>
	/// True while the target exists and is held by this colonist.
	/// </summary>
	public bool IsTargetValid()
	{
		if (this.BuildComponent != null)
		{
			return this.BuildComponent.BuildComponentStatusController != null && !this.BuildComponent.BuildComponentStatusController.IsDestroyed && this.BuildComponent.GetLockedObject() == this.CurrentCreature;
		}
		if (this.TerrainJobCutTree != null)
		{
			return this.TerrainJobCutTree.TerrainTree != null && this.TerrainJobCutTree.GetLockObject() == this.CurrentCreature;
		}
		if (this.TerrainJobMineBlocks != null)
		{
			return (this.TerrainJobMineBlocks.TerrainRock != null || this.TerrainJobMineBlocks.TerrainBlocks.Count > 0) && this.TerrainJobMineBlocks.GetLockObject() == this.CurrentCreature;
		}
		if (this.AnimalTarget != null)
		{
			return this.AnimalTarget.AnimalStatusController != null && !this.AnimalTarget.AnimalStatusController.IsDestroyed;
		}
		return false;
	}

	/// <summary>
	/// The job ends when its target is destroyed or gone (a build component that was destroyed
	/// reports that reason).
	/// </summary>
	public override JobFinishReason CheckIfJobAlreadyValidServer()
	{
		JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
		if (reason != null)
		{
			return reason;
		}
		if (this.IsTargetValid())
		{
			return null;
		}
		if (this.BuildComponent != null && this.BuildComponent.BuildComponentStatusController != null && this.BuildComponent.BuildComponentStatusController.IsDestroyed)
		{
			return JobBase.JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
		}
		return JobBase.JOB_FINISHREASON_OBJECTNULL;
	}

	public override void UpdateJobServer()
	{
		base.UpdateJobServer();
		this.UpdateJob();
		if (this.ProgressState == PROGESSSTATE.WORK && this.UpdateWorkServer())
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		this.UpdateJob();
	}

	/// <summary>
	/// Walking until the work block is reached, then the work effect of the type starts (at a build
	/// component with the component's own tool effect) and runs until the job is finished.
	/// </summary>
	private void UpdateJob()
	{
		if (this.ProgressState != PROGESSSTATE.GO_TO_TARGET)
		{
			return;
		}
		JobBase.STATUS_PROGRESSSTATE status = base.UpdateNpcJobGoingToTerrainBlock();
		if (status != JobBase.STATUS_PROGRESSSTATE.IS_READY)
		{
			return;
		}
		this.ProgressState = PROGESSSTATE.WORK;
		this.StartWork();
		if (this.CurrentNpc == null)
		{
			return;
		}
		if (this.BuildComponent != null && (this.Type == TYPE.CRAFT || this.Type == TYPE.RESOURCE_BURN || this.Type == TYPE.ENTERTAINMENT))
		{
			this.CurrentNpc.NpcEffectController.Play(this.BuildComponent);
		}
		else
		{
			this.CurrentNpc.NpcEffectController.Play(GetEffectType(this.Type));
		}
		if (this.AnimalTarget != null)
		{
			this.CurrentNpc.NpcEffectController.LinkedCreature = this.AnimalTarget;
		}
	}

	public override string GetDescriptionFromJob()
	{
		if (base.IsClientInvalid)
		{
			return null;
		}
		return LanguageManager.GetEntry("colonist_doing_bcaction_" + this.Type.ToString().ToLowerInvariant());
	}

	/// <summary>
	/// Stops the work effect and frees the target.
	/// </summary>
	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		if (this.ProgressState == PROGESSSTATE.WORK)
		{
			if (this.CurrentNpc != null)
			{
				this.CurrentNpc.NpcEffectController.Stop();
			}
			this.StopWork();
		}
		if (this.CurrentCreature != null)
		{
			this.SetTargetLocked(false);
		}
		this.ProgressState = PROGESSSTATE.FINISHED;
		base.FinishJob(npcJobFinishReason, nextJob);
	}

	//
	// work
	//

	/// <summary>
	/// Fixed work times in seconds of the types whose target books no progress of its own.
	/// </summary>
	public const float WORK_TIME_GRAVE = 30f;
	public const float WORK_TIME_ENTERTAINMENT = 60f;
	public const float WORK_TIME_BUTCHER = 20f;

	/// <summary>
	/// Cut and mine progress a colonist adds per second, and the progress a tree or rock needs when
	/// nothing set it before.
	/// </summary>
	public const float UNITS_PER_SECOND = 1f;
	public const float TERRAIN_REQUIRED_UNITS = 20f;

	/// <summary>
	/// Trees and rocks colonists were ordered to cut or mine, with the terrain job that holds the
	/// worker's lock; kept until the tree or rock is gone.
	/// </summary>
	public static readonly Dictionary<TerrainTree, TerrainJobCutTree> TerrainJobsCutTree = new Dictionary<TerrainTree, TerrainJobCutTree>();
	public static readonly Dictionary<TerrainRock, TerrainJobMineBlock> TerrainJobsMineBlock = new Dictionary<TerrainRock, TerrainJobMineBlock>();

	public static TerrainJobCutTree GetTerrainJobCutTree(TerrainTree terrainTree)
	{
		TerrainJobCutTree terrainJob;
		if (!TerrainJobsCutTree.TryGetValue(terrainTree, out terrainJob))
		{
			terrainJob = new TerrainJobCutTree { TerrainTree = terrainTree };
			TerrainJobsCutTree[terrainTree] = terrainJob;
		}
		return terrainJob;
	}

	public static TerrainJobMineBlock GetTerrainJobMineBlock(TerrainRock terrainRock)
	{
		TerrainJobMineBlock terrainJob;
		if (!TerrainJobsMineBlock.TryGetValue(terrainRock, out terrainJob))
		{
			terrainJob = new TerrainJobMineBlock { TerrainRock = terrainRock, TerrainBlockIndicator = terrainRock.TerrainBlock };
			terrainJob.TerrainBlocks.Add(terrainRock.TerrainBlock);
			TerrainJobsMineBlock[terrainRock] = terrainJob;
		}
		return terrainJob;
	}

	/// <summary>
	/// A tree or rock sent over the network stands for its terrain job.
	/// </summary>
	private static object ResolveTarget(object target)
	{
		if (target is TerrainTree)
		{
			return GetTerrainJobCutTree((TerrainTree)target);
		}
		if (target is TerrainRock)
		{
			return GetTerrainJobMineBlock((TerrainRock)target);
		}
		return target;
	}

	/// <summary>
	/// The object sent as target: the component, the tree or rock of a terrain job, or the animal.
	/// </summary>
	private static int GetTargetID(object target)
	{
		if (target is TerrainJobCutTree)
		{
			return ((TerrainJobCutTree)target).TerrainTree.NTIdentity.ID;
		}
		if (target is TerrainJobMineBlock)
		{
			return ((TerrainJobMineBlock)target).TerrainRock.NTIdentity.ID;
		}
		return NTIdentityManager.GetIDOfObject(target);
	}

	private NTProgressController GetProgressController()
	{
		if (this.Type == TYPE.REPAIR && this.BuildComponent != null)
		{
			return this.BuildComponent.BCR.NTProgressControllerRepair;
		}
		if (this.Type == TYPE.CRAFT && this.BuildComponentCraft != null)
		{
			return this.BuildComponentCraft.NTProgressController;
		}
		if (this.TerrainJobCutTree != null && this.TerrainJobCutTree.TerrainTree != null)
		{
			return this.TerrainJobCutTree.TerrainTree.NTProgressController;
		}
		if (this.TerrainJobMineBlocks != null && this.TerrainJobMineBlocks.TerrainRock != null)
		{
			return this.TerrainJobMineBlocks.TerrainRock.NTProgressController;
		}
		return null;
	}

	/// <summary>
	/// At the work block: the component is marked in use by a colonist (crafting, burning,
	/// entertainment), the colonist becomes a worker of the progress it adds to (craft, repair, cut, mine),
	/// or the work time starts.
	/// </summary>
	private void StartWork()
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		if (this.BuildComponent != null && (this.Type == TYPE.CRAFT || this.Type == TYPE.RESOURCE_BURN || this.Type == TYPE.ENTERTAINMENT))
		{
			this.BuildComponent.SetInUseColonist(true, timeStamp);
		}
		NTProgressController progress = this.GetProgressController();
		if (progress != null)
		{
			if (progress.RequiredUnits <= 0f)
			{
				progress.ReInit(TERRAIN_REQUIRED_UNITS);
			}
			progress.AddWorker(UNITS_PER_SECOND, timeStamp);
		}
		float seconds = 0f;
		switch (this.Type)
		{
			case TYPE.GRAVE: seconds = WORK_TIME_GRAVE; break;
			case TYPE.ENTERTAINMENT: seconds = WORK_TIME_ENTERTAINMENT; break;
			case TYPE.BUTCHER:
			case TYPE.BUTCHER_STATIC: seconds = WORK_TIME_BUTCHER; break;
			case TYPE.DESTROY_BUILDCOMPONENT: seconds = this.BuildComponent.ItemBuildComponent.PSIBuildInfo.BuildTime * 0.5f; break;
			case TYPE.MAKE_RADIOCALL:
				AIRadioMessageManager.AIPlayerRadioMessageInfo radioCall = GetRadioCall(this.CurrentCreature.NTIdentity.OwnerID);
				seconds = radioCall != null ? radioCall.AIRadioMessageInfo.TimeCall : 0f;
				break;
			case TYPE.SPACEPROGRAM_BUILD:
				BuildComponentSpaceProgram.SPBuildModuleInfo module = GetSpaceProgramModuleToBuild(this.BuildComponent as BuildComponentSpaceProgram, this.CurrentCreature.NTIdentity.OwnerID, false);
				seconds = module != null ? module.PSI.BuildTimePerStep : 0f;
				break;
		}
		this.TimeStampWorkEnd = timeStamp + (long)(seconds * 1000f);
	}

	private void StopWork()
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		if (this.BuildComponent != null && (this.Type == TYPE.CRAFT || this.Type == TYPE.RESOURCE_BURN || this.Type == TYPE.ENTERTAINMENT))
		{
			this.BuildComponent.SetInUseColonist(false, timeStamp);
		}
		NTProgressController progress = this.GetProgressController();
		if (progress != null && progress.IsWorkerConnected)
		{
			progress.RemoveWorker(timeStamp);
		}
	}

	/// <summary>
	/// Server, while working: applies what the work does to the target and returns true once the
	/// work is done.
	/// </summary>
	private bool UpdateWorkServer()
	{
		long timeStamp = NTTimeManager.NTTimeGame;
		NTProgressController progress = this.GetProgressController();
		if (progress != null)
		{
			progress.UpdateProgress(timeStamp);
		}
		bool isTimeOver = timeStamp >= this.TimeStampWorkEnd;
		switch (this.Type)
		{
			case TYPE.CRAFT:
				if (!this.BuildComponentCraft.NPCIsCraftValid())
				{
					return true;
				}
				// A body put in while the butcher works starts the progress over without its worker.
				if (!progress.IsWorkerConnected)
				{
					progress.AddWorker(UNITS_PER_SECOND, timeStamp);
				}
				if (!progress.IsFinished())
				{
					return false;
				}
				this.BuildComponentCraft.NTFinishCraftJobServer(this.CurrentNpc);
				return true;
			case TYPE.RESOURCE_BURN:
				return !this.BuildComponentRB.IsRecourceBurnJobSelected() || !this.BuildComponentRB.BCM.IsFuelValid();
			case TYPE.CHANGE_STATE:
				this.BuildComponent.NTSetStateServer();
				return true;
			case TYPE.REPAIR:
				return progress.IsFinished() || this.BuildComponent.BuildComponentStatusController.IsMaxHealth();
			case TYPE.CUT_TREE:
				if (!progress.IsFinished())
				{
					return false;
				}
				TerrainTree terrainTree = this.TerrainJobCutTree.TerrainTree;
				this.StopWork();
				TerrainJobsCutTree.Remove(terrainTree);
				AIStatisticsManager.AddAIPlayerStatisticTreeFromObject(this.CurrentCreature, terrainTree.ItemTerrainTree.PSIItem.ID, 1);
				AIEventTriggerManager.TryAddTreeCutValue(this.CurrentCreature.NTIdentity.OwnerID, 1f, terrainTree.TerrainBlock);
				List<PSIItemUnit> woodUnits = terrainTree.GetPSITerrainTreeObjectObjectGrowStage().ItemUnitsSpawn;
				MainManager.TerrainManager.TerrainTreeManager.DestroyTerrainTreeServer(terrainTree);
				NpcAttributeManager.ASV_Forester(this.CurrentNpc, NpcAttributeManager.SKILL_VALUE_TERRAIN_WORK);
				SpawnItemUnits(woodUnits, terrainTree.TerrainBlock, this.CurrentCreature.NTIdentity.OwnerID);
				return true;
			case TYPE.MINE_BLOCKS:
				if (!progress.IsFinished())
				{
					return false;
				}
				TerrainRock terrainRock = this.TerrainJobMineBlocks.TerrainRock;
				this.StopWork();
				TerrainJobsMineBlock.Remove(terrainRock);
				TerrainRockManager.DestroyTerrainRockServer(terrainRock);
				NpcAttributeManager.ASV_Miner(this.CurrentNpc, NpcAttributeManager.SKILL_VALUE_TERRAIN_WORK);
				SpawnItemUnits(terrainRock.ItemTerrainRock.PSITerrainRock.ItemUnitsSpawn, terrainRock.TerrainBlock, this.CurrentCreature.NTIdentity.OwnerID);
				return true;
			case TYPE.DESTROY_BUILDCOMPONENT:
				if (!isTimeOver)
				{
					return false;
				}
				BuildStructureManager.DestroyBuildComponentServer(this.BuildComponent, BuildStructureManager.TYPENORMAL.DECONSTRUCT);
				SpawnItemUnits(this.BuildComponent.ItemBuildComponent.PSIBuildInfo.RequiredItemUnits, this.BuildComponent.TerrainBlock, this.CurrentCreature.NTIdentity.OwnerID);
				Log.Writeln(Log.INFO, "Torn down " + this.BuildComponent.ItemBuildComponent.PSIItem.Title + " at " + this.BuildComponent.TerrainBlock.TerrainBlockIndex);
				return true;
			case TYPE.GRAVE:
				if (!isTimeOver)
				{
					return false;
				}
				if (this.BuildComponent.BCI.BCItemSlots.Count > 0 && !this.BuildComponent.BCI.BCItemSlots[0].ItemUnit.IsNullOrZero())
				{
					ItemUnitResource remains = this.BuildComponent.BCI.BCItemSlots[0].ItemUnit;
					this.BuildComponent.BCI.NTRemoveItemSpecialServer(0, ref remains, timeStamp);
				}
				return true;
			case TYPE.SPACEPROGRAM_BUILD:
				if (!isTimeOver)
				{
					return false;
				}
				BuildComponentSpaceProgram.SPBuildModuleInfo module = GetSpaceProgramModuleToBuild(this.BuildComponent as BuildComponentSpaceProgram, this.CurrentCreature.NTIdentity.OwnerID, false);
				if (module == null)
				{
					return true;
				}
				module.AddBuildSteps(1);
				this.TimeStampWorkEnd = timeStamp + (long)(module.PSI.BuildTimePerStep * 1000f);
				return module.IsBuilt();
			case TYPE.MAKE_RADIOCALL:
				if (!isTimeOver)
				{
					return false;
				}
				AIRadioMessageManager.AIPlayerRadioMessageInfo radioCall = GetRadioCall(this.CurrentCreature.NTIdentity.OwnerID);
				if (radioCall != null)
				{
					AIRadioMessageManager.NT_SendAIPlayerRadioMessageCalledServer(this.CurrentCreature.NTIdentity.OwnerID, radioCall.ID);
				}
				return true;
			case TYPE.EQUIP:
				MainManager.ItemContainerManager.EquipItemContainerWeaponServer(this.CurrentNpc, this.BuildComponent, this.SlotIndex, (byte)NpcJobEquip.TYPE.EQUIP_WEAPON, 1);
				return true;
			case TYPE.LOOT:
				if (this.SlotIndex >= 0 && this.SlotIndex < this.BuildComponent.BCI.BCItemSlots.Count && !this.BuildComponent.BCI.BCItemSlots[this.SlotIndex].ItemUnit.IsNullOrZero())
				{
					ItemUnitResource loot = this.BuildComponent.BCI.BCItemSlots[this.SlotIndex].ItemUnit;
					loot.Count = Mathf.Min(loot.Count, loot.GetNpcMaxCount());
					this.BuildComponent.BCI.NTRemoveItemServer(this.SlotIndex, ref loot);
					this.CurrentNpc.NpcItemUseController.ItemUnitTransport = loot;
					this.CurrentNpc.NpcItemUseController.TryResetItemUnitTransport();
				}
				return true;
			default:
				return isTimeOver;
		}
	}

	/// <summary>
	/// The yield of a cut tree or mined rock is put down on its block.
	/// </summary>
	private static void SpawnItemUnits(List<PSIItemUnit> psiItemUnits, TerrainBlock terrainBlock, int ownerID)
	{
		List<ItemUnitResource> itemUnits = new List<ItemUnitResource>();
		foreach (PSIItemUnit psiItemUnit in psiItemUnits)
		{
			ItemResource item = ItemDataBase.GetItemByID(psiItemUnit.IDItem) as ItemResource;
			if (item != null && psiItemUnit.Count > 0)
			{
				itemUnits.Add(ItemUnitResource.NewItemUnitResource(item, psiItemUnit.Count));
			}
		}
		ItemCreator.TrySpawnItemUnitServer(itemUnits, terrainBlock, ownerID);
	}

	//
	// network start
	//

	public static NpcJobBuildComponentAction CreateFromNTS(NTS_NpcJobBuildComponentActionInit nts)
	{
		Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		creature.LinkedCreatureJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
		NpcJobBuildComponentAction job = new NpcJobBuildComponentAction();
		job.ReInit(creature, nts);
		creature.LinkedCreatureJobController.SetNewNpcJob(job, null);
		return job;
	}

	/// <summary>
	/// The request comes from outside: the worker, the target and its lock are checked again.
	/// </summary>
	public static bool CheckNTSValidServer(ref NTS_NpcJobBuildComponentActionInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Creature creature = NTIdentityManager.GetObjectOfType<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		object target = NTIdentityManager.GetObjectOfType<object>(nts.NTIdentityIDTarget);
		if (target is TerrainTree && TerrainJobsCutTree.ContainsKey((TerrainTree)target))
		{
			target = TerrainJobsCutTree[(TerrainTree)target];
		}
		else if (target is TerrainRock && TerrainJobsMineBlock.ContainsKey((TerrainRock)target))
		{
			target = TerrainJobsMineBlock[(TerrainRock)target];
		}
		if (!JVF.CheckCreatureGeneralValid(creature, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		if (target == null)
		{
			invalid = JVF.INVALID.UNKNOWN;
			return false;
		}
		BuildComponent buildComponent = target as BuildComponent;
		if (buildComponent != null && !JVF.CheckBuildComponentValid(creature, buildComponent, ref invalid, (TYPE)nts.Type != TYPE.LOOT))
		{
			return false;
		}
		if ((CHECK_TYPE)nts.CheckType == CHECK_TYPE.NORMAL && IsTargetLockedByOther(target, creature))
		{
			invalid = JVF.INVALID.UNKNOWN;
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, creature.LinkedMoveController.TPNL, ref invalid))
		{
			return false;
		}
		return true;
	}

	private static bool IsTargetLockedByOther(object target, Creature creature)
	{
		if (target is BuildComponent)
		{
			BuildComponent buildComponent = (BuildComponent)target;
			return buildComponent.IsLocked() && buildComponent.GetLockedObject() != creature;
		}
		if (target is TerrainJobBase)
		{
			TerrainJobBase terrainJob = (TerrainJobBase)target;
			return terrainJob.GetLockObject() != null && terrainJob.GetLockObject() != creature;
		}
		return false;
	}

	private static object GetLockedObject(object target)
	{
		if (target is BuildComponent)
		{
			return ((BuildComponent)target).GetLockedObject();
		}
		if (target is TerrainJobBase)
		{
			return ((TerrainJobBase)target).GetLockObject();
		}
		return null;
	}

	/// <summary>
	/// Builds the order of a type at a target: invalid when someone else holds the target (unless
	/// IGNORE_LOCK) or no work block can be reached.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoTarget(Creature creature, TYPE type, object target, CHECK_TYPE checkType, int slotIndex, string title)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(GetJobInfo(type));
		string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_bcaction_" + type.ToString().ToLowerInvariant() + "_command"), title);
		if (checkType == CHECK_TYPE.NORMAL && IsTargetLockedByOther(target, creature))
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(GetLockedObject(target)), JVF.INVALID.UNKNOWN);
		}
		BuildComponent buildComponent = target as BuildComponent;
		if (buildComponent != null && buildComponent.BCM.IsForbid() && type != TYPE.DESTROY_BUILDCOMPONENT && type != TYPE.LOOT)
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
		}
		float endRotation = -1f;
		TerrainBlock terrainBlockWork = null;
		MoveController moveController = creature.LinkedMoveController;
		if (buildComponent != null)
		{
			terrainBlockWork = type == TYPE.REPAIR || type == TYPE.DESTROY_BUILDCOMPONENT || type == TYPE.SPACEPROGRAM_BUILD
				? buildComponent.GetValidTerrainBlockForNpcJobActionBuild(moveController, ref endRotation)
				: buildComponent.GetValidTerrainBlockForNpcJobActionDo(moveController, ref endRotation);
		}
		else if (target is TerrainJobCutTree)
		{
			terrainBlockWork = ((TerrainJobCutTree)target).TerrainTree.GetValidTerrainBlockForNpcJobActionCut(moveController, ref endRotation);
		}
		else if (target is TerrainJobMineBlock)
		{
			// The rock's block is off the walking grid, so the search starts on a block beside it.
			Vector3 direction = Vector3.zero;
			TerrainBlock terrainBlockRock = TF.SearchTerrainBlocksAroundTerrainBlockForMoveControllerOnNav(moveController, ((TerrainJobMineBlock)target).TerrainRock.TerrainBlock, ref direction);
			terrainBlockWork = AIPathManager.GetFirstTerrainBlockWithValidFunction(terrainBlockRock, moveController.TPNL, 1, IsTerrainBlockFree, creature.NTIdentity.OwnerID, true);
		}
		else if (target is Animal)
		{
			terrainBlockWork = ((Animal)target).AnimalMoveController.GetCurrentTerrainBlock();
		}
		if (terrainBlockWork == null || !TerrainPathManager.IsTerrainPathValidOnly(moveController, terrainBlockWork))
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		jobSelectInfo.NTS = new NTS_NpcJobBuildComponentActionInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockWork, endRotation),
			Type = (byte)type,
			CheckType = (byte)checkType,
			NTIdentityIDTarget = GetTargetID(target),
			SlotIndex = slotIndex
		};
		return jobSelectInfo.RetValidWithMsg(msg);
	}

	/// <summary>
	/// A block next to a rock a miner can stand on: one an item may lie on.
	/// </summary>
	private static bool IsTerrainBlockFree(TerrainBlock terrainBlock, int ownerID)
	{
		return ItemCreator.IsTerrainBlockValidForItem(terrainBlock, ownerID);
	}

	private static string GetTitle(BuildComponent buildComponent)
	{
		return buildComponent.ItemBuildComponent.PSIItem.Title;
	}

	private static JobSelectInfo GetFirstValid(IEnumerable<JobSelectInfo> jobSelectInfos)
	{
		foreach (JobSelectInfo jobSelectInfo in jobSelectInfos)
		{
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	//
	// terrain: cut, mine
	//

	/// <summary>
	/// Server: the first tree ordered to be cut that still stands and nobody cuts.
	/// </summary>
	public static JobSelectInfo SearchNpcJobCutTree(Npc npc)
	{
		foreach (TerrainJobCutTree terrainJob in new List<TerrainJobCutTree>(TerrainJobsCutTree.Values))
		{
			if (terrainJob.TerrainTree == null)
			{
				TerrainJobsCutTree.Remove(terrainJob.TerrainTree);
				continue;
			}
			if (terrainJob.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || terrainJob.GetLockObject() != null)
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoTarget(npc, TYPE.CUT_TREE, terrainJob, CHECK_TYPE.NORMAL, -1, terrainJob.TerrainTree.ItemTerrainTree.PSIItem.Title);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Server: the first rock ordered to be mined that is still there and nobody mines.
	/// </summary>
	public static JobSelectInfo SearchNpcJobMineBlocks(Npc npc)
	{
		foreach (TerrainJobMineBlock terrainJob in new List<TerrainJobMineBlock>(TerrainJobsMineBlock.Values))
		{
			if (terrainJob.TerrainRock == null)
			{
				TerrainJobsMineBlock.Remove(terrainJob.TerrainRock);
				continue;
			}
			if (terrainJob.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || terrainJob.GetLockObject() != null)
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoTarget(npc, TYPE.MINE_BLOCKS, terrainJob, CHECK_TYPE.NORMAL, -1, terrainJob.TerrainRock.ItemTerrainRock.PSIItem.Title);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// The player's order at a tree: cut it down (the order stays registered for the owner until
	/// the tree is gone).
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfos(Npc npc, TerrainTree terrainTree)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (terrainTree == null)
		{
			return result;
		}
		TerrainJobCutTree terrainJob;
		if (!TerrainJobsCutTree.TryGetValue(terrainTree, out terrainJob))
		{
			terrainJob = new TerrainJobCutTree { TerrainTree = terrainTree };
		}
		result.Add(CreateJobSelectInfoTarget(npc, TYPE.CUT_TREE, terrainJob, CHECK_TYPE.NORMAL, -1, terrainTree.ItemTerrainTree.PSIItem.Title));
		return result;
	}

	/// <summary>
	/// The player's order at a block: go on mining a rock ordered to be mined on that block.
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfos(Npc npc, TerrainBlock terrainBlock)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		foreach (TerrainJobMineBlock terrainJob in TerrainJobsMineBlock.Values)
		{
			if (terrainJob.TerrainRock != null && terrainJob.TerrainBlocks.Contains(terrainBlock) && terrainJob.NTIdentity.OwnerID == npc.NTIdentity.OwnerID)
			{
				result.Add(CreateJobSelectInfoTarget(npc, TYPE.MINE_BLOCKS, terrainJob, CHECK_TYPE.NORMAL, -1, terrainJob.TerrainRock.ItemTerrainRock.PSIItem.Title));
			}
		}
		return result;
	}

	/// <summary>
	/// The player's order at a rock (its status controller): mine it.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoMineBlocks(Npc npc, StatusController statusController)
	{
		TerrainRockStatusController terrainRockStatusController = statusController as TerrainRockStatusController;
		if (terrainRockStatusController == null || terrainRockStatusController.TerrainRock == null)
		{
			return JobSelectInfo.Null();
		}
		TerrainRock terrainRock = terrainRockStatusController.TerrainRock;
		TerrainJobMineBlock terrainJob;
		if (!TerrainJobsMineBlock.TryGetValue(terrainRock, out terrainJob))
		{
			terrainJob = new TerrainJobMineBlock { TerrainRock = terrainRock, TerrainBlockIndicator = terrainRock.TerrainBlock };
			terrainJob.TerrainBlocks.Add(terrainRock.TerrainBlock);
		}
		return CreateJobSelectInfoTarget(npc, TYPE.MINE_BLOCKS, terrainJob, CHECK_TYPE.NORMAL, -1, terrainRock.ItemTerrainRock.PSIItem.Title);
	}

	//
	// build components
	//

	/// <summary>
	/// Server: the first component of the owner whose wanted state differs from its state.
	/// </summary>
	public static JobSelectInfo SearchNpcJobChangeState(Npc npc)
	{
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			if (buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || !buildComponent.IsStateUpdateRequired())
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoTarget(npc, TYPE.CHANGE_STATE, buildComponent, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponent));
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// The owner's first pending radio call that the colony can pay (GetMakeRadioCallFirstID), or null.
	/// </summary>
	private static AIRadioMessageManager.AIPlayerRadioMessageInfo GetRadioCall(int ownerID)
	{
		int id = -1;
		if (AIRadioMessageManager.GetMakeRadioCallFirstID(ownerID, ref id) != AIRadioMessageManager.MAKE_CALL_RETURN_TYPE.VALID)
		{
			return null;
		}
		return AIRadioMessageManager.AIPlayerRadioMessageControllers[ownerID].GetAIPlayerRadioMessageInfoByID(id);
	}

	/// <summary>
	/// Server: the call of the owner's first pending radio call is made at a radio of the owner.
	/// </summary>
	public static JobSelectInfo SearchNpcJobMakeRadioCall(Npc npc)
	{
		if (GetRadioCall(npc.NTIdentity.OwnerID) == null)
		{
			return JobSelectInfo.Null();
		}
		foreach (BuildComponentRadioComponent buildComponent in MainManager.BuildingManager.BuildComponentsRadioComponent)
		{
			if (buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoTarget(npc, TYPE.MAKE_RADIOCALL, buildComponent, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponent));
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Server: a grave holding remains (not its buried colonist) is worked (the remains are burned).
	/// </summary>
	public static JobSelectInfo SearchNpcJobGrave(Npc npc)
	{
		foreach (BuildComponentGrave buildComponentGrave in MainManager.BuildingManager.BuildComponentsGrave)
		{
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoGrave(npc, buildComponentGrave);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	private static JobSelectInfo CreateJobSelectInfoGrave(Npc npc, BuildComponentGrave buildComponentGrave)
	{
		if (buildComponentGrave == null || buildComponentGrave.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || buildComponentGrave.BCI.BCItemSlots.Count == 0 || buildComponentGrave.BCI.BCItemSlots[0].ItemUnit.IsNullOrZero() || buildComponentGrave.BCI.BCItemSlots[0].ItemUnit.ReferencedObject == buildComponentGrave.LinkedNpc)
		{
			return JobSelectInfo.Null();
		}
		return CreateJobSelectInfoTarget(npc, TYPE.GRAVE, buildComponentGrave, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponentGrave));
	}

	/// <summary>
	/// Server: the first component of the owner marked to be torn down whose destroy job is not
	/// blocked.
	/// </summary>
	public static JobSelectInfo SearchNpcJobDestroyBuildComponentServer(Npc npc)
	{
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoDestroy(npc, buildComponent);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	private static JobSelectInfo CreateJobSelectInfoDestroy(Npc npc, BuildComponent buildComponent)
	{
		if (buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || TerrainJobManager.CheckIfTerrainJobDestroyBuildComponentAlreadyExists(buildComponent) == null)
		{
			return JobSelectInfo.Null();
		}
		if (TerrainJobManager.IsBuildComponentDestroyJobBlocked(buildComponent) || TerrainJobManager.IsBuildComponentTooHotToForDestroyJob(buildComponent))
		{
			return new JobSelectInfo(GetJobInfo(TYPE.DESTROY_BUILDCOMPONENT)).RetInvalidWithMsg(GetTitle(buildComponent) + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
		}
		return CreateJobSelectInfoTarget(npc, TYPE.DESTROY_BUILDCOMPONENT, buildComponent, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponent));
	}

	/// <summary>
	/// Repair of a damaged component whose repair material is all delivered (BCR.BCIB full).
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoRepair(Creature creature, BuildComponent buildComponent)
	{
		if (buildComponent == null || buildComponent.NTIdentity.OwnerID != creature.NTIdentity.OwnerID || buildComponent.BuildComponentStatusController.IsMaxHealth())
		{
			return JobSelectInfo.Null();
		}
		if (!buildComponent.BCR.BCIB.IsFull || buildComponent.IsRepairBlocked())
		{
			return new JobSelectInfo(GetJobInfo(TYPE.REPAIR)).RetInvalidWithMsg(GetTitle(buildComponent) + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
		}
		return CreateJobSelectInfoTarget(creature, TYPE.REPAIR, buildComponent, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponent));
	}

	public static JobSelectInfo SearchNpcJobRepairServer(Npc npc, BuildComponent buildComponent)
	{
		JobSelectInfo jobSelectInfo = CreateJobSelectInfoRepair(npc, buildComponent);
		return jobSelectInfo.IsValid ? jobSelectInfo : JobSelectInfo.Null();
	}

	public static JobSelectInfo SearchNpcJobRepairServer(Npc npc)
	{
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsToRepair)
		{
			JobSelectInfo jobSelectInfo = SearchNpcJobRepairServer(npc, buildComponent);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Repair by a creature of an AI player (colonist or animal builder).
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoRepairAI(Creature creature, BuildComponent buildComponent)
	{
		return CreateJobSelectInfoRepair(creature, buildComponent);
	}

	/// <summary>
	/// The first module of a space program that is researched, not built and (isNeedItems) has its
	/// items in the program's item slots.
	/// </summary>
	private static BuildComponentSpaceProgram.SPBuildModuleInfo GetSpaceProgramModuleToBuild(BuildComponentSpaceProgram buildComponentSpaceProgram, int ownerID, bool isNeedItems)
	{
		if (buildComponentSpaceProgram == null)
		{
			return null;
		}
		BuildComponentSpaceProgram.SPBuildModuleInfo[] modules = new BuildComponentSpaceProgram.SPBuildModuleInfo[]
		{
			buildComponentSpaceProgram.SPBuildModuleInfoThrusters,
			buildComponentSpaceProgram.SPBuildModuleInfoSupplyModule,
			buildComponentSpaceProgram.SPBuildModuleInfoCockpit
		};
		foreach (BuildComponentSpaceProgram.SPBuildModuleInfo module in modules)
		{
			if (module == null || module.IsBuilt() || !module.IsResearched(ownerID))
			{
				continue;
			}
			if (isNeedItems)
			{
				foreach (PSIItemUnit psiItemUnit in module.PSI.RequiredItemUnits)
				{
					Item item = ItemDataBase.GetItemByID(psiItemUnit.IDItem);
					if (item == null || buildComponentSpaceProgram.BCI.GetValidItemCountOfItem(item) < psiItemUnit.Count)
					{
						return null;
					}
				}
			}
			return module;
		}
		return null;
	}

	public static JobSelectInfo SearchNpcJobSpaceProgramBuildServer(Npc npc)
	{
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			BuildComponentSpaceProgram buildComponentSpaceProgram = buildComponent as BuildComponentSpaceProgram;
			if (buildComponentSpaceProgram == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || buildComponentSpaceProgram.IsPaused ||
				GetSpaceProgramModuleToBuild(buildComponentSpaceProgram, npc.NTIdentity.OwnerID, true) == null)
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoTarget(npc, TYPE.SPACEPROGRAM_BUILD, buildComponent, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponent));
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Crafting at a station whose selected job has all its ingredients.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoCraftServer(Npc npc, BuildComponentCraft buildComponentCraft)
	{
		if (buildComponentCraft == null || !buildComponentCraft.NPCIsCraftValid())
		{
			return JobSelectInfo.Null();
		}
		if (!buildComponentCraft.BCM.IsPowerValid() || !buildComponentCraft.BCM.IsFuelValid())
		{
			return new JobSelectInfo(GetJobInfo(TYPE.CRAFT)).RetInvalidWithMsg(GetTitle(buildComponentCraft) + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
		}
		return CreateJobSelectInfoTarget(npc, TYPE.CRAFT, buildComponentCraft, CHECK_TYPE.NORMAL, -1, buildComponentCraft.GetCraftItemName());
	}

	/// <summary>
	/// Burning at a resource burner with a burn job selected, fuel and items in its slots.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoRecourceBurnServer(Npc npc, BuildComponentResourceBurner buildComponentRB)
	{
		if (buildComponentRB == null || !buildComponentRB.IsRecourceBurnJobSelected())
		{
			return JobSelectInfo.Null();
		}
		bool hasItems = false;
		foreach (BCItemSlot slot in buildComponentRB.BCI.BCItemSlots)
		{
			hasItems |= !slot.ItemUnit.IsNullOrZero();
		}
		if (!hasItems || !buildComponentRB.BCM.IsFuelValid())
		{
			return new JobSelectInfo(GetJobInfo(TYPE.RESOURCE_BURN)).RetInvalidWithMsg(GetTitle(buildComponentRB) + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
		}
		return CreateJobSelectInfoTarget(npc, TYPE.RESOURCE_BURN, buildComponentRB, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponentRB));
	}

	/// <summary>
	/// Entertainment at an entertainment machine of the owner: on the player's order
	/// (isPlayerCommand) an unusable machine shows why, otherwise it gives null.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoEntertainment(Npc npc, BuildComponent buildComponent, CHECK_TYPE checkType, bool isPlayerCommand)
	{
		if (!(buildComponent is BuildComponentEntertainment) || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
		{
			return JobSelectInfo.Null();
		}
		JobSelectInfo jobSelectInfo = CreateJobSelectInfoTarget(npc, TYPE.ENTERTAINMENT, buildComponent, checkType, -1, GetTitle(buildComponent));
		if (!isPlayerCommand && !jobSelectInfo.IsValid)
		{
			return JobSelectInfo.Null();
		}
		return jobSelectInfo;
	}

	/// <summary>
	/// One order per item slot of the component holding a weapon the colonist can equip.
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfosEquipServer(Npc npc, BuildComponent buildComponent)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (buildComponent == null || buildComponent.BCI.BCItemSlots == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || NpcTraitManager.CheckTraitPacifist(npc))
		{
			return result;
		}
		for (int i = 0; i < buildComponent.BCI.BCItemSlots.Count; i++)
		{
			ItemUnitResource itemUnit = buildComponent.BCI.BCItemSlots[i].ItemUnit;
			if (itemUnit.IsNullOrZero() || !(itemUnit.Item is ItemWeaponMelee || itemUnit.Item is ItemWeaponRange || itemUnit.Item is ItemWeaponBlock))
			{
				continue;
			}
			result.Add(CreateJobSelectInfoTarget(npc, TYPE.EQUIP, buildComponent, CHECK_TYPE.NORMAL, i, itemUnit.GetMsgString()));
		}
		return result;
	}

	/// <summary>
	/// One order per filled item slot of a component of another owner: the colonist takes the items.
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfosLootServer(Npc npc, BuildComponent buildComponent)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (buildComponent == null || buildComponent.BCI.BCItemSlots == null || buildComponent.NTIdentity.OwnerID == npc.NTIdentity.OwnerID)
		{
			return result;
		}
		for (int i = 0; i < buildComponent.BCI.BCItemSlots.Count; i++)
		{
			ItemUnitResource itemUnit = buildComponent.BCI.BCItemSlots[i].ItemUnit;
			if (itemUnit.IsNullOrZero())
			{
				continue;
			}
			result.Add(CreateJobSelectInfoTarget(npc, TYPE.LOOT, buildComponent, CHECK_TYPE.NORMAL, i, itemUnit.GetMsgString()));
		}
		return result;
	}

	/// <summary>
	/// The player's orders at a component of the owner, each given only when it applies: craft,
	/// burn, switch state, burn remains in a grave, repair, tear down, build the space program.
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfos(Npc npc, BuildComponent buildComponent)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (buildComponent == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
		{
			return result;
		}
		List<JobSelectInfo> candidates = new List<JobSelectInfo>
		{
			CreateJobSelectInfoCraftServer(npc, buildComponent as BuildComponentCraft),
			CreateJobSelectInfoRecourceBurnServer(npc, buildComponent as BuildComponentResourceBurner),
			buildComponent.IsStateUpdateRequired() ? CreateJobSelectInfoTarget(npc, TYPE.CHANGE_STATE, buildComponent, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponent)) : JobSelectInfo.Null(),
			CreateJobSelectInfoGrave(npc, buildComponent as BuildComponentGrave),
			CreateJobSelectInfoRepair(npc, buildComponent),
			CreateJobSelectInfoDestroy(npc, buildComponent),
			GetSpaceProgramModuleToBuild(buildComponent as BuildComponentSpaceProgram, npc.NTIdentity.OwnerID, true) != null
				? CreateJobSelectInfoTarget(npc, TYPE.SPACEPROGRAM_BUILD, buildComponent, CHECK_TYPE.NORMAL, -1, GetTitle(buildComponent))
				: JobSelectInfo.Null()
		};
		foreach (JobSelectInfo jobSelectInfo in candidates)
		{
			if (!jobSelectInfo.IsNull)
			{
				result.Add(jobSelectInfo);
			}
		}
		return result;
	}

	/// <summary>
	/// Butchering an animal body where it lies (creatures whose item allows it): null for anything
	/// else; on the player's order (isPlayerCommand false means a search) unusable bodies show why.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoButcherStatic(Npc npc, ItemContainer itemContainer, CHECK_TYPE checkType, bool isSearch)
	{
		Animal animal = itemContainer == null ? null : itemContainer.ItemSlot.ItemUnit.ReferencedObject as Animal;
		if (animal == null || !animal.ItemCreature.PSICreatureAsItemInfo.IsButcherStatic)
		{
			return JobSelectInfo.Null();
		}
		JobSelectInfo jobSelectInfo = CreateJobSelectInfoTarget(npc, TYPE.BUTCHER_STATIC, animal, checkType, -1, ItemUnitResource.GetNameOfItemUnit(itemContainer.ItemSlot.ItemUnit));
		if (isSearch && !jobSelectInfo.IsValid)
		{
			return JobSelectInfo.Null();
		}
		return jobSelectInfo;
	}
}
