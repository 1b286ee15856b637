using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A colonist carries items into a storage zone: it walks to the item containers of its collector
/// one after the other and picks the items up, then walks to the zone slot it reserved and puts
/// them down. The containers and the zone slot are locked for the colonist while the job runs.
/// </summary>
public class NpcJobTransportItemToZone : CreatureJob
{
	public enum PROGESSSTATE
	{
		ITEMCONTAINER_COLLECTOR,
		GO_TO_ZONE,
		FINISHED
	}

	public static JobInfo JobInfo = new JobInfo
	{
		TypeJob = typeof(NpcJobTransportItemToZone),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.CARRIER
	};

	public PROGESSSTATE ProgressState;

	public ItemContainerCollector ItemContainerCollector;

	public ItemContainerTerrainZoneTarget ItemContainerTerrainZoneTarget;

	private static readonly List<TerrainBlock> terrainBlocksPath = new List<TerrainBlock>();

	/// <summary>
	/// Starts the job from its NTS (on every machine): what to pick up and where to put it are both
	/// locked for the colonist; the path leads over every container to the zone slot.
	/// </summary>
	protected void ReInit(Npc npc, NTS_NpcJobTransportItemToZoneInit nts)
	{
		base.ReInit(npc, NpcJobTransportItemToZone.JobInfo);
		base.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
		this.ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);
		this.ItemContainerTerrainZoneTarget = new ItemContainerTerrainZoneTarget(nts.NTS_ItemContainerTerrainZoneTarget);
		this.ItemContainerCollector.SetLockedNT(npc, true, npc.NTIdentity.OwnerID);
		this.ItemContainerTerrainZoneTarget.SetLockedNT(npc, true, npc.NTIdentity.OwnerID);
		this.ProgressStateItemContainerCollector = PROGESSSTATE_ITEMCONTAINERCOLLECTOR.GOING_TO_ITEM;
		this.ProgressState = PROGESSSTATE.ITEMCONTAINER_COLLECTOR;
	}

	public override string GetDescriptionFromJob()
	{
		if (base.IsClientInvalid || this.ItemContainerCollector == null)
		{
			return null;
		}
		return LanguageManager.GetEntryAndReplaceValues("colonist_doing_transport_tozone", this.ItemContainerCollector.GetMsgStr());
	}

	/// <summary>
	/// The job ends when the items or the zone slot are no longer valid on the server.
	/// </summary>
	public override JobFinishReason CheckIfJobAlreadyValidServer()
	{
		JobFinishReason reason = base.CheckIfJobAlreadyValidServer();
		if (reason != null)
		{
			return reason;
		}
		if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR && this.ItemContainerCollector.CheckServerAlreadyValid())
		{
			return JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
		}
		if (this.ItemContainerTerrainZoneTarget.NPC_CheckAlreadyValidServer())
		{
			return JobBase.JOB_FINISHREASON_OBJECTNULL;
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
				this.ProgressState = PROGESSSTATE.GO_TO_ZONE;
			}
			return;
		}
		if (this.ProgressState == PROGESSSTATE.GO_TO_ZONE && base.UpdateNpcJobItemContainerTerrainZoneTargetServer(this.ItemContainerTerrainZoneTarget) == JobBase.STATUS_PROGRESSSTATE.IS_READY)
		{
			this.ProgressState = PROGESSSTATE.FINISHED;
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
		{
			if (base.UpdateNpcJobItemContainerCollectorClient(this.ItemContainerCollector) == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = PROGESSSTATE.GO_TO_ZONE;
			}
			return;
		}
		if (this.ProgressState == PROGESSSTATE.GO_TO_ZONE && base.UpdateNpcJobItemContainerTerrainZoneTargetClient(this.ItemContainerTerrainZoneTarget) == JobBase.STATUS_PROGRESSSTATE.IS_READY)
		{
			this.ProgressState = PROGESSSTATE.FINISHED;
		}
	}

	/// <summary>
	/// Frees the containers still ahead and the zone slot.
	/// </summary>
	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		if (this.CurrentNpc != null)
		{
			if (this.ItemContainerCollector != null)
			{
				this.ItemContainerCollector.SetLockedNT(this.CurrentNpc, false, this.CurrentNpc.NTIdentity.OwnerID);
			}
			if (this.ItemContainerTerrainZoneTarget != null)
			{
				this.ItemContainerTerrainZoneTarget.SetLockedNT(this.CurrentNpc, false, this.CurrentNpc.NTIdentity.OwnerID);
			}
		}
		base.FinishJob(npcJobFinishReason, nextJob);
	}

	public static NpcJobTransportItemToZone CreateFromNTS(NTS_NpcJobTransportItemToZoneInit nts)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		npc.NpcJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
		NpcJobTransportItemToZone job = new NpcJobTransportItemToZone();
		job.ReInit(npc, nts);
		npc.NpcJobController.SetNewNpcJob(job, null);
		return job;
	}

	/// <summary>
	/// The request comes from outside: the colonist, the items and the zone slot are checked again.
	/// </summary>
	public static bool CheckNTSValidServer(ref NTS_NpcJobTransportItemToZoneInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		if (!JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, true))
		{
			return false;
		}
		ItemContainerTerrainZoneTarget target = new ItemContainerTerrainZoneTarget(nts.NTS_ItemContainerTerrainZoneTarget);
		if (target.CheckServerInvalid())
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
	/// Server: the nearest items of the owner that lie outside a zone slot fitting them, carried to
	/// the first free zone slot that takes them (priority items first).
	/// </summary>
	public static JobSelectInfo SearchNpcJob(Npc npc)
	{
		TerrainBlock terrainBlock = npc.NpcMoveController.GetCurrentTerrainBlock();
		List<Item> items = MainManager.ItemContainerManager.GetAllValidItemsZoneSearch(npc.transform.position, true);
		if (terrainBlock == null || items.Count == 0)
		{
			return JobSelectInfo.Null();
		}
		List<ItemContainer> itemContainers = new List<ItemContainer>(MainManager.ItemContainerManager.CreateSortedItemContainerListOfItemsIC(terrainBlock, items, npc.NTIdentity.OwnerID, ItemContainerManager.ICValidFunctionNotInRightZone, Mathf.Infinity, true));
		foreach (ItemContainer itemContainer in itemContainers)
		{
			JobSelectInfo jobSelectInfo = NpcJobTransportItemToZone.CreateJobSelectInfo(npc, itemContainer);
			if (jobSelectInfo.IsValid)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Carrying one container's items (at most one load) to a zone slot: null for another owner's
	/// or an empty container; invalid when the items are forbidden, too heavy, held by someone else,
	/// out of reach or no zone slot takes them.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfo(Npc npc, ItemContainer itemContainer)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobTransportItemToZone.JobInfo);
		if (itemContainer == null || itemContainer.ItemSlot.ItemUnit.IsNullOrZero() || itemContainer.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
		{
			return jobSelectInfo.RetNull();
		}
		ItemUnitResource itemUnit = itemContainer.ItemSlot.ItemUnit;
		string msg = LanguageManager.GetEntryAndReplaceValues("colonist_job_transport_tozone_command", ItemUnitResource.GetNameOfItemUnit(itemUnit));
		if (itemContainer.IsNotTransportableForbidden())
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
		}
		if (itemContainer.IsNotTransportableWeight())
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOT_TRANSPORTABLE_WEIGHT, JVF.INVALID.UNKNOWN);
		}
		if (itemContainer.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_USED(itemContainer.GetLockedObject()), JVF.INVALID.UNKNOWN);
		}
		if (!TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, itemContainer.TerrainBlock))
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		int count = Mathf.Min(itemUnit.Count, itemUnit.GetNpcMaxCount());
		ItemContainerTerrainZoneTarget target = ItemContainerManager.TryCreateItemContainerTerrainZoneTarget(itemContainer.TerrainBlock, npc.NpcMoveController.TPNL, itemUnit, count, npc.NTIdentity.OwnerID);
		if (target == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(msg + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
		}
		ItemContainerCollector itemContainerCollector = new ItemContainerCollector(itemContainer, count, false);
		jobSelectInfo.NTS = NpcJobTransportItemToZone.CreateNTS(npc, itemContainerCollector, target);
		return jobSelectInfo.RetValidWithMsg(msg);
	}

	public static NTS_NpcJobTransportItemToZoneInit CreateNTS(Npc npc, ItemContainerCollector itemContainerCollector, ItemContainerTerrainZoneTarget itemContainerTerrainZoneTarget)
	{
		terrainBlocksPath.Clear();
		terrainBlocksPath.AddRange(itemContainerCollector.GetPathPoints());
		terrainBlocksPath.Add(itemContainerTerrainZoneTarget.TerrainZoneItemSlot.TerrainBlock);
		return new NTS_NpcJobTransportItemToZoneInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, terrainBlocksPath, -1f),
			NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
			NTS_ItemContainerTerrainZoneTarget = itemContainerTerrainZoneTarget.ConvertToNTS()
		};
	}
}
