using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist brings items to a build component: it collects them from the item containers of its
/// collector, walks to the component and puts them in, by type: repair material into the repair
/// slot (BCR), a downed colonist into a bed (laid in it immobilized), everything else (craft
/// ingredients, fuel, bodies for a grave, waste, space program parts, shells) into the component's
/// item slot (BCI; items that carry an object, like bodies, as special items, which a disposal
/// destroys, but a body for a butcher table as it is, which the table butchers).
/// </summary>
public class NpcJobTransportItemToBuildComponent : CreatureJob
{
	public enum TYPE
	{
		CRAFT,
		RESOURCE_BURN,
		GRAVE,
		DISPOSAL,
		SPACEPROGRAM,
		ARTILLERY,
		BUILDCOMPONENT_REPAIR,
		BUILDCOMPONENT_BED
	}

	public enum PROGESSSTATE
	{
		ITEMCONTAINER_COLLECTOR,
		GO_TO_BUILDCOMPONENT,
		FINISHED
	}

	public PROGESSSTATE ProgressState;

	public TYPE Type;

	public BuildComponent BuildComponent;

	/// <summary>
	/// Slot of the component the items go to (repair slot, item slot or bed slot).
	/// </summary>
	public int SlotIndex;

	public ItemContainerCollector ItemContainerCollector;

	private static readonly Dictionary<TYPE, JobInfo> jobInfos = new Dictionary<TYPE, JobInfo>();

	public static JobInfo GetJobInfo(TYPE type)
	{
		JobInfo jobInfo;
		if (!jobInfos.TryGetValue(type, out jobInfo))
		{
			jobInfo = new JobInfo
			{
				TypeJob = typeof(NpcJobTransportItemToBuildComponent),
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
			case TYPE.GRAVE: return NpcJobManager.NPCJOB_ICONTYPE.GRAVE_TRANSPORTTO;
			case TYPE.RESOURCE_BURN: return NpcJobManager.NPCJOB_ICONTYPE.RESOURCE_BURN_TRANSPORTTO;
			case TYPE.DISPOSAL: return NpcJobManager.NPCJOB_ICONTYPE.DISPOSAL_TRANSPORTTO;
			case TYPE.BUILDCOMPONENT_REPAIR: return NpcJobManager.NPCJOB_ICONTYPE.REPAIR_TRANSPORTTO;
			case TYPE.ARTILLERY: return NpcJobManager.NPCJOB_ICONTYPE.ARTILLERY_RELOAD;
			default: return NpcJobManager.NPCJOB_ICONTYPE.CARRIER;
		}
	}

	/// <summary>
	/// Starts the job from its NTS (on every machine): the containers (and a repair slot) are locked
	/// for the colonist; the path leads over every container to the component's work block.
	/// </summary>
	protected void ReInit(Npc npc, NTS_NpcJobTransportItemToBuildComponentInit nts)
	{
		this.Type = (TYPE)nts.Type;
		base.ReInit(npc, GetJobInfo(this.Type));
		base.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
		this.ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);
		this.BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
		this.SlotIndex = nts.SlotIndex;
		this.ItemContainerCollector.SetLockedNT(npc, true, npc.NTIdentity.OwnerID);
		this.SetSlotLocked(true);
		this.ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM;
		this.ProgressState = PROGESSSTATE.ITEMCONTAINER_COLLECTOR;
	}

	private void SetSlotLocked(bool isLock)
	{
		if (this.Type == TYPE.BUILDCOMPONENT_REPAIR && this.BuildComponent != null)
		{
			this.BuildComponent.BCR.BCIB.SetLockedAtSlot(this.SlotIndex, this.CurrentCreature, isLock, this.CurrentCreature.NTIdentity.OwnerID);
		}
	}

	public override string GetDescriptionFromJob()
	{
		if (base.IsClientInvalid || this.ItemContainerCollector == null)
		{
			return null;
		}
		return LanguageManager.GetEntryAndReplaceValues("colonist_doing_transport_tobc_" + this.Type.ToString().ToLowerInvariant(), this.ItemContainerCollector.GetMsgStr());
	}

	/// <summary>
	/// The job ends when the component is destroyed or, while collecting, the items are gone.
	/// </summary>
	public override JobFinishReason CheckIfJobAlreadyValidServer()
	{
		JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
		if (reason != null)
		{
			return reason;
		}
		if (this.BuildComponent == null || this.BuildComponent.BuildComponentStatusController == null || this.BuildComponent.BuildComponentStatusController.IsDestroyed)
		{
			return JobBase.JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
		}
		if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR && this.ItemContainerCollector.CheckServerAlreadyValid())
		{
			return JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
		}
		return null;
	}

	public override void UpdateJobServer()
	{
		base.UpdateJobServer();
		if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
		{
			if (base.UpdateNpcJobItemContainerCollectorServer(this.ItemContainerCollector) == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENT;
			}
			return;
		}
		if (this.ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT && base.UpdateNpcJobBuildComponentNpcJobServer(this.BuildComponent, JobBase.BUILDCOMPONENT_ACTION_TYPE.DO) == JobBase.STATUS_PROGRESSSTATE.IS_READY)
		{
			this.PutInServer();
			this.ProgressState = PROGESSSTATE.FINISHED;
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// Server: hands the carried unit to the component by the job's type, then the colonist's hands
	/// are empty.
	/// </summary>
	private void PutInServer()
	{
		if (this.CurrentNpc == null)
		{
			return;
		}
		ItemUnitResource itemUnit = this.CurrentNpc.NpcItemUseController.ItemUnitTransport;
		if (itemUnit.IsNullOrZero())
		{
			return;
		}
		if (this.Type == TYPE.BUILDCOMPONENT_REPAIR)
		{
			this.BuildComponent.BCR.AddFromItemContainerCollectorServer(this.ItemContainerCollector, ref itemUnit, this.SlotIndex);
		}
		else if (this.Type == TYPE.BUILDCOMPONENT_BED)
		{
			Creature carried = itemUnit.ReferencedObject as Creature;
			this.CurrentNpc.NpcItemUseController.Clear();
			if (carried != null)
			{
				CreatureJobOffState.SendCreateJobServer(carried, this.BuildComponent, this.SlotIndex, CreatureJobOffState.TYPE.BED_IMMOBILIZED, true);
			}
			return;
		}
		else if (this.Type == TYPE.GRAVE)
		{
			this.CurrentNpc.NpcItemUseController.Clear();
			((BuildComponentGrave)this.BuildComponent).BuryCreatureServer(NTTimeManager.NTTimeGame);
			return;
		}
		else if (itemUnit.ReferencedObject != null && !(this.BuildComponent is BuildComponentCraft))
		{
			this.BuildComponent.BCI.NTAddItemSpecialServer(this.SlotIndex, ref itemUnit);
			if (this.Type == TYPE.DISPOSAL)
			{
				((BuildComponentDisposal)this.BuildComponent).NTDestroyItemServer(this.SlotIndex);
			}
		}
		else
		{
			this.BuildComponent.BCI.NTAddItemServer(this.SlotIndex, ref itemUnit);
		}
		this.CurrentNpc.NpcItemUseController.Clear();
	}

	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
		{
			if (base.UpdateNpcJobItemContainerCollectorClient(this.ItemContainerCollector) == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = PROGESSSTATE.GO_TO_BUILDCOMPONENT;
			}
			return;
		}
		if (this.ProgressState == PROGESSSTATE.GO_TO_BUILDCOMPONENT && base.UpdateNpcJobBuildComponentNpcJobClient(this.BuildComponent, JobBase.BUILDCOMPONENT_ACTION_TYPE.DO) == JobBase.STATUS_PROGRESSSTATE.IS_READY)
		{
			this.ProgressState = PROGESSSTATE.FINISHED;
		}
	}

	/// <summary>
	/// Frees the containers still ahead and the repair slot.
	/// </summary>
	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		if (this.CurrentCreature != null)
		{
			if (this.ItemContainerCollector != null)
			{
				this.ItemContainerCollector.SetLockedNT(this.CurrentCreature, false, this.CurrentCreature.NTIdentity.OwnerID);
			}
			this.SetSlotLocked(false);
		}
		base.FinishJob(npcJobFinishReason, nextJob);
	}

	//
	// network start
	//

	public static NpcJobTransportItemToBuildComponent CreateFromNTS(NTS_NpcJobTransportItemToBuildComponentInit nts)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		npc.NpcJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
		NpcJobTransportItemToBuildComponent job = new NpcJobTransportItemToBuildComponent();
		job.ReInit(npc, nts);
		npc.NpcJobController.SetNewNpcJob(job, null);
		return job;
	}

	/// <summary>
	/// The request comes from outside: the colonist, the items, the component and its slot are
	/// checked again.
	/// </summary>
	public static bool CheckNTSValidServer(ref NTS_NpcJobTransportItemToBuildComponentInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
		TYPE type = (TYPE)nts.Type;
		if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		if (!JVF.CheckBuildComponentValid(npc, buildComponent, ref invalid, true))
		{
			return false;
		}
		if (!JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, type != TYPE.BUILDCOMPONENT_BED && type != TYPE.GRAVE))
		{
			return false;
		}
		if (!IsSlotFree(buildComponent, type, nts.SlotIndex, npc))
		{
			invalid = JVF.INVALID.UNKNOWN;
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The target slot exists and nobody else fills it: a repair slot (BCR.BCIB) or a bed slot by
	/// its lock, an item slot by being empty or holding room for more.
	/// </summary>
	private static bool IsSlotFree(BuildComponent buildComponent, TYPE type, int slotIndex, Npc npc)
	{
		if (type == TYPE.BUILDCOMPONENT_REPAIR)
		{
			List<BCIBSlot> slots = buildComponent.BCR.BCIB.BCIBSlots;
			return slotIndex >= 0 && slotIndex < slots.Count && (!slots[slotIndex].ProgressLock.IsLocked() || slots[slotIndex].ProgressLock.GetReferencedObject() == npc);
		}
		if (type == TYPE.BUILDCOMPONENT_BED)
		{
			BuildComponentBed bed = buildComponent as BuildComponentBed;
			return bed != null && slotIndex >= 0 && slotIndex < bed.BedSlots.Count && bed.BedSlots[slotIndex].ReferencedNpc == null &&
				(!bed.BedSlots[slotIndex].ProgressLockNpc.IsLocked() || bed.BedSlots[slotIndex].ProgressLockNpc.GetReferencedObject() == npc);
		}
		return slotIndex >= 0 && slotIndex < buildComponent.BCI.BCItemSlots.Count && (buildComponent.BCI.BCItemSlots[slotIndex].IsNull() || !buildComponent.BCI.BCItemSlots[slotIndex].IsMax());
	}

	/// <summary>
	/// The item slot of the component that takes the item: the first one holding the same item with
	/// room left, else the first empty one; -1 when none does.
	/// </summary>
	private static int GetSlotIndexForItem(BuildComponent buildComponent, Item item)
	{
		List<BCItemSlot> slots = buildComponent.BCI.BCItemSlots;
		if (slots == null)
		{
			return -1;
		}
		for (int i = 0; i < slots.Count; i++)
		{
			if (!slots[i].ItemUnit.IsNullOrZero() && slots[i].ItemUnit.Item == item && !slots[i].IsMax())
			{
				return i;
			}
		}
		for (int i = 0; i < slots.Count; i++)
		{
			if (slots[i].ItemUnit.IsNullOrZero())
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Builds the order for items of a kind (found near the colonist, or the given container) to
	/// a slot of the component: invalid when the component is switched off, the slot is taken, no
	/// work block is reachable or no items are found.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfo(Npc npc, TYPE type, BuildComponent buildComponent, int slotIndex, ItemResource item, int count, ItemContainer itemContainer, ItemContainerCollector itemContainerCollector = null)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(GetJobInfo(type));
		if (buildComponent == null || item == null || count <= 0)
		{
			return jobSelectInfo.RetNull();
		}
		string msg = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_transport_tobc_command"), item.PSIItem.Title, buildComponent.ItemBuildComponent.PSIItem.Title);
		if (buildComponent.BCM.IsForbid())
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
		}
		if (slotIndex < 0 || !IsSlotFree(buildComponent, type, slotIndex, npc))
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_ALL_USED, JVF.INVALID.UNKNOWN);
		}
		float endRotation = -1f;
		TerrainBlock terrainBlockWork = buildComponent.GetValidTerrainBlockForNpcJobActionDo(npc.NpcMoveController, ref endRotation);
		if (terrainBlockWork == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		if (itemContainer != null)
		{
			if (itemContainer.IsLocked())
			{
				return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(itemContainer.GetLockedObject()), JVF.INVALID.UNKNOWN);
			}
			if (itemContainer.IsNotTransportableWeight())
			{
				return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOT_TRANSPORTABLE_WEIGHT, JVF.INVALID.UNKNOWN);
			}
			if (!TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, itemContainer.TerrainBlock))
			{
				return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
			}
			itemContainerCollector = new ItemContainerCollector(itemContainer, Mathf.Min(count, itemContainer.ItemSlot.ItemUnit.Count), type == TYPE.BUILDCOMPONENT_BED || type == TYPE.GRAVE);
		}
		else if (itemContainerCollector == null)
		{
			itemContainerCollector = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForItem(
				npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, item, npc.NTIdentity.OwnerID, false, ItemContainerManager.ICValidFunctionAll, count);
			if (itemContainerCollector == null)
			{
				return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOITEM, JVF.INVALID.UNKNOWN);
			}
		}
		jobSelectInfo.NTS = new NTS_NpcJobTransportItemToBuildComponentInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, itemContainerCollector.GetPathPointsWithTarget(terrainBlockWork), endRotation),
			Type = (byte)type,
			NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
			NTIdentityIDBuildComponent = buildComponent.NTIdentity.ID,
			SlotIndex = slotIndex
		};
		return jobSelectInfo.RetValidWithMsg(msg);
	}

	/// <summary>
	/// The first valid order of a list, else null.
	/// </summary>
	private static JobSelectInfo GetFirstValid(List<JobSelectInfo> jobSelectInfos)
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
	// craft
	//

	/// <summary>
	/// Orders for what the selected craft job of a station still misses: one per ingredient that is
	/// short, a load each.
	/// </summary>
	private static List<JobSelectInfo> CreateJobSelectInfosCraft(Npc npc, BuildComponentCraft buildComponentCraft)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (buildComponentCraft == null || !buildComponentCraft.NPCIsTransportToValid())
		{
			return result;
		}
		// A kitchen finds a food of each of the meal's food types, a butcher table a body the job
		// allows, by its own search (what the job panel took out is left).
		if (buildComponentCraft.ComponentType != BuildComponentCraft.COMPONENT_TYPE.CRAFT)
		{
			CraftInfo.CraftJob craftJob = buildComponentCraft.CraftInfo.CurrentCraftJob;
			bool isKitchen = buildComponentCraft.ComponentType == BuildComponentCraft.COMPONENT_TYPE.KITCHEN;
			int count = isKitchen ? ((ItemFood)craftJob.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos.Count : craftJob.ItemInfos.Count;
			for (int i = 0; i < count; i++)
			{
				ItemContainerCollector iCC = null;
				int slotIndex = -1;
				if (buildComponentCraft.GetICC_FromDirectJob(npc, craftJob, i, isKitchen ? (byte)0 : craftJob.ItemInfos[i].Type, ref iCC, ref slotIndex) == BuildComponentCraft.ITEMCONTAINER_RETURN_TYPE.VALID)
				{
					result.Add(CreateJobSelectInfo(npc, TYPE.CRAFT, buildComponentCraft, slotIndex, iCC.Item, iCC.RemoveCount, null, iCC));
				}
			}
			return result;
		}
		foreach (ItemUnitResource required in buildComponentCraft.CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft)
		{
			int missing = required.Count - buildComponentCraft.BCI.GetValidItemCountOfItem(required.Item);
			if (missing <= 0)
			{
				continue;
			}
			result.Add(CreateJobSelectInfo(npc, TYPE.CRAFT, buildComponentCraft, GetSlotIndexForItem(buildComponentCraft, required.Item), required.Item, Mathf.Min(missing, required.GetNpcMaxCount()), null));
		}
		return result;
	}

	public static JobSelectInfo SearchNpcJobCraftServer(Npc npc, BuildComponentCraft buildComponentCraft)
	{
		return GetFirstValid(CreateJobSelectInfosCraft(npc, buildComponentCraft));
	}

	/// <summary>
	/// Server: when the colonist carries ingredients to this station but the station already has
	/// all it needs for its craft job, the transport ends so the colonist can craft instead (what
	/// it carries is put down). True when it was switched.
	/// </summary>
	public static bool CheckCraftJobSwitchTransportServer(Npc npc, BuildComponentCraft buildComponentCraft)
	{
		NpcJobTransportItemToBuildComponent job = npc.NpcJobController.CurrentJob as NpcJobTransportItemToBuildComponent;
		if (job == null || job.Type != TYPE.CRAFT || job.BuildComponent != buildComponentCraft)
		{
			return false;
		}
		if (!buildComponentCraft.NPCIsCraftValid())
		{
			return false;
		}
		NpcJobManager.FinishJobServer(npc, JobBase.JOB_FINISHREASON_FINISHED);
		return true;
	}

	/// <summary>
	/// The player's order with one container: its items go to the nearest craft station of the
	/// owner whose craft job still misses them.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoCraftDirectJob(Npc npc, ItemContainer itemContainer)
	{
		if (itemContainer == null || itemContainer.ItemSlot.ItemUnit.IsNullOrZero())
		{
			return JobSelectInfo.Null();
		}
		Item item = itemContainer.ItemSlot.ItemUnit.Item;
		foreach (BuildComponentCraft buildComponentCraft in MainManager.BuildingManager.BuildComponentsCraft)
		{
			if (buildComponentCraft.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || !buildComponentCraft.NPCIsTransportToValid())
			{
				continue;
			}
			foreach (ItemUnitResource required in buildComponentCraft.CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft)
			{
				int missing = required.Count - buildComponentCraft.BCI.GetValidItemCountOfItem(required.Item);
				if (required.Item == item && missing > 0)
				{
					return CreateJobSelectInfo(npc, TYPE.CRAFT, buildComponentCraft, GetSlotIndexForItem(buildComponentCraft, item), required.Item, missing, itemContainer);
				}
			}
		}
		return JobSelectInfo.Null();
	}

	//
	// resource burn
	//

	private static List<JobSelectInfo> CreateJobSelectInfosRecourceBurn(Npc npc, BuildComponentResourceBurner buildComponentRB)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (buildComponentRB == null || !buildComponentRB.IsRecourceBurnJobSelected())
		{
			return result;
		}
		foreach (ResourceBurnInfo.BurnItemInfo burnItemInfo in buildComponentRB.ResourceBurnInfo.CurrentBurnJob.ItemInfos)
		{
			ItemResource item = ItemDataBase.GetItemByID(burnItemInfo.ItemID) as ItemResource;
			if (item == null)
			{
				continue;
			}
			int slotIndex = GetSlotIndexForItem(buildComponentRB, item);
			if (slotIndex < 0)
			{
				continue;
			}
			result.Add(CreateJobSelectInfo(npc, TYPE.RESOURCE_BURN, buildComponentRB, slotIndex, item, item.PSIResource.MaxPerSlot, null));
		}
		return result;
	}

	public static JobSelectInfo SearchNpcJobRecourceBurnServer(Npc npc, BuildComponentResourceBurner buildComponentRB)
	{
		return GetFirstValid(CreateJobSelectInfosRecourceBurn(npc, buildComponentRB));
	}

	/// <summary>
	/// The player's order with one container: its items go to the nearest resource burner of the
	/// owner whose burn job takes them.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoRecourceBurnDirectJob(Npc npc, ItemContainer itemContainer)
	{
		if (itemContainer == null || itemContainer.ItemSlot.ItemUnit.IsNullOrZero())
		{
			return JobSelectInfo.Null();
		}
		ItemResource item = itemContainer.ItemSlot.ItemUnit.Item;
		foreach (BuildComponentResourceBurner buildComponentRB in MainManager.BuildingManager.BuildComponentsResourceBurner)
		{
			if (buildComponentRB.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || !buildComponentRB.IsRecourceBurnJobSelected())
			{
				continue;
			}
			foreach (ResourceBurnInfo.BurnItemInfo burnItemInfo in buildComponentRB.ResourceBurnInfo.CurrentBurnJob.ItemInfos)
			{
				if (burnItemInfo.ItemID == item.PSIItem.ID)
				{
					return CreateJobSelectInfo(npc, TYPE.RESOURCE_BURN, buildComponentRB, GetSlotIndexForItem(buildComponentRB, item), item, itemContainer.ItemSlot.ItemUnit.Count, itemContainer);
				}
			}
		}
		return JobSelectInfo.Null();
	}

	//
	// grave
	//

	/// <summary>
	/// The body of the colonist a grave is meant for goes into the grave's (empty) item slot.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoGrave(Npc npc, BuildComponentGrave buildComponentGrave)
	{
		if (buildComponentGrave == null || buildComponentGrave.LinkedNpc == null || buildComponentGrave.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
		{
			return JobSelectInfo.Null();
		}
		if (buildComponentGrave.BCI.BCItemSlots.Count == 0 || !buildComponentGrave.BCI.BCItemSlots[0].ItemUnit.IsNullOrZero())
		{
			return JobSelectInfo.Null();
		}
		ItemContainer itemContainer = MainManager.ItemContainerManager.GetItemContainerWithSpecialItem(buildComponentGrave.LinkedNpc);
		if (itemContainer == null)
		{
			return JobSelectInfo.Null();
		}
		return CreateJobSelectInfo(npc, TYPE.GRAVE, buildComponentGrave, 0, itemContainer.ItemSlot.ItemUnit.Item, 1, itemContainer);
	}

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

	/// <summary>
	/// The player's order with a body: it goes to the grave meant for it.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoGraveDirectJob(Npc npc, ItemContainer itemContainer)
	{
		if (itemContainer == null || !(itemContainer.ItemSlot.ItemUnit.ReferencedObject is Npc))
		{
			return JobSelectInfo.Null();
		}
		foreach (BuildComponentGrave buildComponentGrave in MainManager.BuildingManager.BuildComponentsGrave)
		{
			if (buildComponentGrave.LinkedNpc == itemContainer.ItemSlot.ItemUnit.ReferencedObject)
			{
				return CreateJobSelectInfoGrave(npc, buildComponentGrave);
			}
		}
		return JobSelectInfo.Null();
	}

	//
	// disposal
	//

	/// <summary>
	/// A decaying special item (a body) goes into the first empty slot of a disposal of the owner.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoDisposal(Npc npc, ItemContainer itemContainer)
	{
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			BuildComponentDisposal buildComponentDisposal = buildComponent as BuildComponentDisposal;
			if (buildComponentDisposal == null || buildComponentDisposal.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || buildComponentDisposal.BCM.IsForbid())
			{
				continue;
			}
			int slotIndex = GetSlotIndexForItem(buildComponentDisposal, itemContainer.ItemSlot.ItemUnit.Item);
			if (slotIndex < 0 || !buildComponentDisposal.BCI.BCItemSlots[slotIndex].ItemUnit.IsNullOrZero())
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfo(npc, TYPE.DISPOSAL, buildComponentDisposal, slotIndex, itemContainer.ItemSlot.ItemUnit.Item, 1, itemContainer);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Server: decomposing bodies (colonists' and animals') of the owner go into a disposal, nearest first;
	/// a colonist's body that a grave is kept for waits for its grave.
	/// </summary>
	public static JobSelectInfo SearchNpcJobDisposal(Npc npc)
	{
		TerrainBlock terrainBlock = npc.NpcMoveController.GetCurrentTerrainBlock();
		if (terrainBlock == null)
		{
			return JobSelectInfo.Null();
		}
		List<ItemContainer> itemContainers = new List<ItemContainer>(MainManager.ItemContainerManager.CreateSortedItemContainerListOfItemsIC(terrainBlock, ItemDataBase.GetResourceItemListSL(ItemFunctions.ITEM_RESOURCE_TYPE.CORPSE), npc.NTIdentity.OwnerID, ItemContainerManager.ICValidFunctionAll));
		foreach (ItemContainer itemContainer in itemContainers)
		{
			Npc npcDead = itemContainer.ItemSlot.ItemUnit.ReferencedObject as Npc;
			if (itemContainer.IsLocked() || !itemContainer.ItemSlot.ItemUnit.IsDecomposing() || (npcDead != null && npcDead.NpcStatusController.GraveNpcSlot != null))
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoDisposal(npc, itemContainer);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	public static JobSelectInfo CreateJobSelectInfoDisposalDirectJob(Npc npc, ItemContainer itemContainer)
	{
		if (itemContainer == null || itemContainer.ItemSlot.ItemUnit.IsNullOrZero() || !itemContainer.ItemSlot.ItemUnit.IsSpecialItem())
		{
			return JobSelectInfo.Null();
		}
		return CreateJobSelectInfoDisposal(npc, itemContainer);
	}

	//
	// space program, artillery
	//

	/// <summary>
	/// Server: the items the first unbuilt (researched) module of an owner's space program still
	/// misses go into the program's item slots.
	/// </summary>
	public static JobSelectInfo SearchNpcJobSpaceProgramServer(Npc npc)
	{
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			BuildComponentSpaceProgram buildComponentSpaceProgram = buildComponent as BuildComponentSpaceProgram;
			if (buildComponentSpaceProgram == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || buildComponentSpaceProgram.IsPaused)
			{
				continue;
			}
			BuildComponentSpaceProgram.SPBuildModuleInfo[] modules = new BuildComponentSpaceProgram.SPBuildModuleInfo[]
			{
				buildComponentSpaceProgram.SPBuildModuleInfoThrusters,
				buildComponentSpaceProgram.SPBuildModuleInfoSupplyModule,
				buildComponentSpaceProgram.SPBuildModuleInfoCockpit
			};
			foreach (BuildComponentSpaceProgram.SPBuildModuleInfo module in modules)
			{
				if (module == null || module.IsBuilt() || !module.IsResearched(npc.NTIdentity.OwnerID))
				{
					continue;
				}
				foreach (PSIItemUnit psiItemUnit in module.PSI.RequiredItemUnits)
				{
					ItemResource item = ItemDataBase.GetItemByID(psiItemUnit.IDItem) as ItemResource;
					int missing = item == null ? 0 : psiItemUnit.Count - buildComponent.BCI.GetValidItemCountOfItem(item);
					if (missing <= 0)
					{
						continue;
					}
					JobSelectInfo jobSelectInfo = CreateJobSelectInfo(npc, TYPE.SPACEPROGRAM, buildComponent, GetSlotIndexForItem(buildComponent, item), item, missing, null);
					if (jobSelectInfo.IsValid)
					{
						return jobSelectInfo;
					}
				}
				break;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Shells for a gun: as many as its ammo module and stored shells lack up to the gun's
	/// MaxAmmoCount.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoArtillery(Npc npc, BuildComponentArtillery buildComponentArtillery)
	{
		foreach (BCMFuelController fuelController in buildComponentArtillery.BCM.BCMFuelControllers)
		{
			if (fuelController.Type != BCMFuelController.TYPE.AMMO)
			{
				continue;
			}
			ItemResource item = ItemDataBase.GetItemByID(fuelController.ItemID) as ItemResource;
			if (item == null)
			{
				continue;
			}
			int maxCount = buildComponentArtillery.MaxAmmoCount > 0 ? buildComponentArtillery.MaxAmmoCount : fuelController.MaxCount;
			int missing = maxCount - (int)fuelController.CurrentCount - buildComponentArtillery.BCI.GetValidItemCountOfItem(item);
			if (missing <= 0)
			{
				continue;
			}
			return CreateJobSelectInfo(npc, TYPE.ARTILLERY, buildComponentArtillery, GetSlotIndexForItem(buildComponentArtillery, item), item, missing, null);
		}
		return JobSelectInfo.Null();
	}

	public static JobSelectInfo CreateJobSelectInfoArtilleryServer(Npc npc)
	{
		foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
		{
			BuildComponentArtillery buildComponentArtillery = buildComponent as BuildComponentArtillery;
			if (buildComponentArtillery == null || !buildComponentArtillery.IsAutoReload || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoArtillery(npc, buildComponentArtillery);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	//
	// repair
	//

	/// <summary>
	/// One order per repair slot (BCR.BCIB) of a damaged component that still misses material.
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfosRepair(Npc npc, BuildComponent buildComponent)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (buildComponent == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID || buildComponent.BuildComponentStatusController.IsMaxHealth())
		{
			return result;
		}
		List<BCIBSlot> slots = buildComponent.BCR.BCIB.BCIBSlots;
		for (int i = 0; i < slots.Count; i++)
		{
			int missing = slots[i].GetMissingCount();
			if (missing <= 0)
			{
				continue;
			}
			result.Add(CreateJobSelectInfo(npc, TYPE.BUILDCOMPONENT_REPAIR, buildComponent, i, slots[i].ItemUnitResource.Item, missing, null));
		}
		return result;
	}

	public static JobSelectInfo SearchNpcJobRepairServer(Npc npc, BuildComponent buildComponent)
	{
		return GetFirstValid(CreateJobSelectInfosRepair(npc, buildComponent));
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

	//
	// bed
	//

	/// <summary>
	/// A downed (immobilized, living) colonist lying on the ground goes into the first free slot
	/// of a hospital bed (or any bed) of the owner.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoBed(Npc npc, Npc npcDowned)
	{
		if (npcDowned == null || npcDowned == npc || npcDowned.NpcStatusController.IsDead() || !npcDowned.NpcStatusController.IsImmobilized())
		{
			return JobSelectInfo.Null();
		}
		ItemContainer itemContainer = MainManager.ItemContainerManager.GetItemContainerWithSpecialItem(npcDowned);
		if (itemContainer == null)
		{
			return JobSelectInfo.Null();
		}
		JobSelectInfo best = JobSelectInfo.Null();
		foreach (BuildComponentBed bed in MainManager.BuildingManager.BuildComponentsBed)
		{
			if (bed.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
			{
				continue;
			}
			for (int i = 0; i < bed.BedSlots.Count; i++)
			{
				if (!IsSlotFree(bed, TYPE.BUILDCOMPONENT_BED, i, npc))
				{
					continue;
				}
				JobSelectInfo jobSelectInfo = CreateJobSelectInfo(npc, TYPE.BUILDCOMPONENT_BED, bed, i, itemContainer.ItemSlot.ItemUnit.Item, 1, itemContainer);
				if (jobSelectInfo.IsValid && bed.Type == BuildComponentBed.BED_TYPE.HOSPITAL)
				{
					return jobSelectInfo;
				}
				if (jobSelectInfo.IsValid && !best.IsValid)
				{
					best = jobSelectInfo;
				}
				break;
			}
		}
		return best;
	}

	public static JobSelectInfo CreateJobSelectInfoBedServer(Npc npc)
	{
		foreach (Npc npcDowned in NpcManager.GetAllAliveNpcsOfOwner(npc.NTIdentity.OwnerID))
		{
			JobSelectInfo jobSelectInfo = CreateJobSelectInfoBed(npc, npcDowned);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	//
	// player orders
	//

	/// <summary>
	/// The player's orders with a creature: a downed colonist into a bed (a dead one's grave and
	/// disposal are its body's pile's orders).
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfos(Npc npc, StatusController statusController)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		Npc npcTarget = statusController == null ? null : statusController.GetNTIdentity() == null ? null : NTIdentityManager.GetObjectOfType<Npc>(statusController.GetNTIdentity().ID);
		if (npcTarget == null)
		{
			return result;
		}
		JobSelectInfo jobSelectInfo = CreateJobSelectInfoBed(npc, npcTarget);
		if (!jobSelectInfo.IsNull)
		{
			result.Add(jobSelectInfo);
		}
		return result;
	}

	/// <summary>
	/// The player's orders at a component: the ingredients of a craft station, the fuel items of a
	/// resource burner, the body for a grave, the shells of a gun.
	/// </summary>
	public static List<JobSelectInfo> CreateJobSelectInfos(Npc npc, BuildComponent buildComponent)
	{
		List<JobSelectInfo> result = new List<JobSelectInfo>();
		if (buildComponent == null || buildComponent.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
		{
			return result;
		}
		if (buildComponent is BuildComponentCraft)
		{
			result.AddRange(CreateJobSelectInfosCraft(npc, (BuildComponentCraft)buildComponent));
		}
		else if (buildComponent is BuildComponentResourceBurner)
		{
			result.AddRange(CreateJobSelectInfosRecourceBurn(npc, (BuildComponentResourceBurner)buildComponent));
		}
		else if (buildComponent is BuildComponentGrave || buildComponent is BuildComponentArtillery)
		{
			JobSelectInfo jobSelectInfo = buildComponent is BuildComponentGrave
				? CreateJobSelectInfoGrave(npc, (BuildComponentGrave)buildComponent)
				: CreateJobSelectInfoArtillery(npc, (BuildComponentArtillery)buildComponent);
			if (!jobSelectInfo.IsNull)
			{
				result.Add(jobSelectInfo);
			}
		}
		return result;
	}
}
