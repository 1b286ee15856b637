using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A creature goes to a slot of a build component to stay there: a colonist to a bed to sleep,
/// rest or sleep snuggled with its partner (SMIG), to a hospital bed, or to a table. The slot is
/// locked for the creature while it walks; once a bed is reached the server hands the colonist over
/// to CreatureJobOffState (lying in that bed), at a table it stays until it gets another job.
/// </summary>
public class CreatureJobStay : CreatureJob
{
	public enum TYPE
	{
		SLEEP,
		REST,
		SMIG,
		HOSPITAL,
		TABLE
	}

	/// <summary>
	/// Whether the job was ordered by the player (forced) or found by the creature itself.
	/// </summary>
	public enum FORCE_TYPE
	{
		NORMAL,
		PLAYERCOMMAND
	}

	public enum CHECK_TYPE
	{
		NORMAL,
		IGNORE_LOCK
	}

	public enum PROGESSSTATE
	{
		GOINGTO_INSIDE,
		STAY,
		GOINGTO_OUTSIDE
	}

	public static JobInfo JobInfo = new JobInfo
	{
		TypeJob = typeof(CreatureJobStay),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.STAY_IN_BED
	};

	public PROGESSSTATE ProgressState;

	public TYPE Type;

	public FORCE_TYPE ForceType;

	/// <summary>
	/// Job type byte of an animal's stay (the animation set it goes around with afterwards).
	/// </summary>
	public byte JobType;

	public BuildComponent BuildComponent;

	public BuildComponentBed BuildComponentBed;

	public int SlotIndex;

	protected void ReInit(Creature creature, NTS_CreatureJobStayInit nts)
	{
		base.ReInit(creature, CreatureJobStay.JobInfo);
		this.Type = (TYPE)nts.Type;
		this.ForceType = (FORCE_TYPE)nts.ForceType;
		this.JobType = nts.JobType;
		this.SlotIndex = nts.SlotIndex;
		this.BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
		this.BuildComponentBed = this.BuildComponent as BuildComponentBed;
		this.ProgressState = PROGESSSTATE.GOINGTO_INSIDE;
		this.SetSlotLocked(true);
		base.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
	}

	private BedNpcSlot GetBedSlot()
	{
		if (this.BuildComponentBed == null || this.SlotIndex < 0 || this.SlotIndex >= this.BuildComponentBed.BedSlots.Count)
		{
			return null;
		}
		return this.BuildComponentBed.BedSlots[this.SlotIndex];
	}

	private void SetSlotLocked(bool isLock)
	{
		BedNpcSlot slot = this.GetBedSlot();
		if (slot != null)
		{
			slot.ProgressLockNpc.SetLockedNT(this.CurrentCreature, isLock, this.CurrentCreature.NTIdentity.OwnerID);
		}
		else if (this.BuildComponent != null)
		{
			this.BuildComponent.SetLockedNT(this.CurrentCreature, isLock, this.CurrentCreature.NTIdentity.OwnerID);
		}
	}

	public bool IsSleep()
	{
		return this.Type == TYPE.SLEEP;
	}

	public bool IsSmig()
	{
		return this.Type == TYPE.SMIG;
	}

	public bool IsRest()
	{
		return this.Type == TYPE.REST || this.Type == TYPE.HOSPITAL;
	}

	public bool IsBed()
	{
		return this.Type != TYPE.TABLE;
	}

	public override string GetDescriptionFromJob()
	{
		if (base.IsClientInvalid)
		{
			return null;
		}
		return LanguageManager.GetEntry("colonist_doing_stay_" + this.Type.ToString().ToLowerInvariant());
	}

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
		return null;
	}

	/// <summary>
	/// Walking to the slot; on arrival at a bed the server lays the colonist into it (the off state
	/// job replaces this one), at a table the creature stays.
	/// </summary>
	public override void UpdateJobServer()
	{
		base.UpdateJobServer();
		if (this.ProgressState != PROGESSSTATE.GOINGTO_INSIDE)
		{
			return;
		}
		JobBase.STATUS_PROGRESSSTATE status = base.UpdateNpcJobGoingToTerrainBlock();
		if (status != JobBase.STATUS_PROGRESSSTATE.IS_READY)
		{
			return;
		}
		if (this.BuildComponentBed != null && this.CurrentNpc != null)
		{
			CreatureJobOffState.TYPE offType = (this.Type == TYPE.SLEEP || this.Type == TYPE.SMIG) ? CreatureJobOffState.TYPE.BED_SLEEP : CreatureJobOffState.TYPE.BED_REST;
			// The slot lock is handed to the bed link of the off state job.
			this.SetSlotLocked(false);
			CreatureJobOffState.SendCreateJobServer(this.CurrentCreature, this.BuildComponentBed, this.SlotIndex, offType, true);
			return;
		}
		this.ProgressState = PROGESSSTATE.STAY;
	}

	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.ProgressState != PROGESSSTATE.GOINGTO_INSIDE)
		{
			return;
		}
		if (base.UpdateNpcJobGoingToTerrainBlock() == JobBase.STATUS_PROGRESSSTATE.IS_READY && this.BuildComponentBed == null)
		{
			this.ProgressState = PROGESSSTATE.STAY;
		}
	}

	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		if (this.CurrentCreature != null)
		{
			this.SetSlotLocked(false);
		}
		this.ProgressState = PROGESSSTATE.GOINGTO_OUTSIDE;
		base.FinishJob(npcJobFinishReason, nextJob);
	}

	public static CreatureJobStay CreateFromNTS(NTS_CreatureJobStayInit nts)
	{
		Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(creature);
		creatureJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
		CreatureJobStay creatureJobStay = new CreatureJobStay();
		creatureJobStay.ReInit(creature, nts);
		creatureJobController.SetNewNpcJob(creatureJobStay, null);
		return creatureJobStay;
	}

	/// <summary>
	/// Server check of a requested stay: the creature may act, the component still exists, the slot
	/// is free (or already the creature's) and the path is valid; the NTS is then rebuilt from the
	/// server's view.
	/// </summary>
	public static bool CheckNTSValidServer(ref NTS_CreatureJobStayInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		if (!JVF.CheckCreatureGeneralValid(creature, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
		if (buildComponent == null)
		{
			invalid = JVF.INVALID.BUILDCOMPONENT_NULL;
			return false;
		}
		if ((CHECK_TYPE)nts.CheckType == CHECK_TYPE.NORMAL && !IsSlotFree(creature, buildComponent, nts.SlotIndex))
		{
			invalid = JVF.INVALID.UNKNOWN;
			return false;
		}
		MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, moveController.TPNL, ref invalid))
		{
			return false;
		}
		nts = CreateNTS(creature, buildComponent, nts.SlotIndex, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), (TYPE)nts.Type, (FORCE_TYPE)nts.ForceType, (CHECK_TYPE)nts.CheckType, nts.JobType, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		return true;
	}

	public static NTS_CreatureJobStayInit CreateNTS(Creature creature, BuildComponent buildComponent, int slotIndex, TerrainBlock terrainBlockTarget, TYPE type, FORCE_TYPE forceType, CHECK_TYPE checkType, byte jobType, float endRotation)
	{
		return new NTS_CreatureJobStayInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockTarget, endRotation),
			Type = (byte)type,
			ForceType = (byte)forceType,
			JobType = jobType,
			CheckType = (byte)checkType,
			NTIdentityIDBuildComponent = buildComponent.NTIdentity.ID,
			SlotIndex = slotIndex
		};
	}

	/// <summary>
	/// A bed slot is free when nobody lies in it or walks to it (or it is the creature itself); a
	/// table is free when it is not locked by someone else.
	/// </summary>
	private static bool IsSlotFree(Creature creature, BuildComponent buildComponent, int slotIndex)
	{
		BuildComponentBed bed = buildComponent as BuildComponentBed;
		if (bed != null)
		{
			if (slotIndex < 0 || slotIndex >= bed.BedSlots.Count)
			{
				return false;
			}
			object locker = bed.BedSlots[slotIndex].ProgressLockNpc.GetReferencedObject();
			return locker == null || locker == (object)creature;
		}
		object lockedObject = buildComponent.GetLockedObject();
		return lockedObject == null || lockedObject == (object)creature;
	}

	/// <summary>
	/// A job select info to stay at the slot: the creature walks to the component's work block.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoSlot(Creature creature, BuildComponent buildComponent, int slotIndex, TYPE type, bool isPlayerCommand)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobStay.JobInfo);
		if (!IsSlotFree(creature, buildComponent, slotIndex))
		{
			return jobSelectInfo.RetInvalidWithMsg(JobSelectInfo.MSG_ALL_USED, JVF.INVALID.UNKNOWN);
		}
		float endRotation = -1f;
		TerrainBlock terrainBlockTarget = buildComponent.GetValidTerrainBlockForNpcBuild(creature, ref endRotation, null);
		if (terrainBlockTarget == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(JobSelectInfo.MSG_NOPATH, JVF.INVALID.PATH_INVALID);
		}
		jobSelectInfo.NTS = CreateNTS(creature, buildComponent, slotIndex, terrainBlockTarget, type, isPlayerCommand ? FORCE_TYPE.PLAYERCOMMAND : FORCE_TYPE.NORMAL, CHECK_TYPE.NORMAL, 0, endRotation);
		return jobSelectInfo.RetValid();
	}

	/// <summary>
	/// Index of the first slot of the bed nobody lies in or walks to, or -1.
	/// </summary>
	private static int GetFreeBedSlotIndex(Creature creature, BuildComponentBed bed)
	{
		for (int i = 0; i < bed.BedSlots.Count; i++)
		{
			if (IsSlotFree(creature, bed, i) && (bed.BedSlots[i].ReferencedNpc == null || bed.BedSlots[i].ReferencedNpc == (object)creature))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// A bed for the colonist: its own assigned bed slot first, else the nearest free normal or guest
	/// bed of its owner.
	/// </summary>
	private static JobSelectInfo SearchJobBedNpc(Npc npc, TYPE type)
	{
		BedNpcSlot own = npc.NpcStatusController.BedNpcSlotLinked;
		if (own != null && own.BuildComponent != null && IsSlotFree(npc, own.BuildComponent, own.Index))
		{
			JobSelectInfo ownInfo = CreateJobSelectInfoSlot(npc, own.BuildComponent, own.Index, type, false);
			if (!ownInfo.IsInvalid())
			{
				return ownInfo;
			}
		}

		Vector3 position = npc.transform.position;
		BuildComponentBed best = null;
		int bestSlot = -1;
		float bestDistance = float.MaxValue;
		foreach (BuildComponentBed bed in MainManager.BuildingManager.BuildComponentsBed)
		{
			if (bed == null || bed.Type == BuildComponentBed.BED_TYPE.HOSPITAL || bed.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
			{
				continue;
			}
			int slot = GetFreeBedSlotIndex(npc, bed);
			if (slot == -1)
			{
				continue;
			}
			float distance = (bed.transform.position - position).sqrMagnitude;
			if (distance < bestDistance)
			{
				best = bed;
				bestSlot = slot;
				bestDistance = distance;
			}
		}
		if (best == null)
		{
			return new JobSelectInfo(CreatureJobStay.JobInfo).RetInvalidWithMsg(JobSelectInfo.MSG_ALL_USED, JVF.INVALID.UNKNOWN);
		}
		return CreateJobSelectInfoSlot(npc, best, bestSlot, type, false);
	}

	public static JobSelectInfo SearchJobSleepNpc(Npc npc)
	{
		return SearchJobBedNpc(npc, TYPE.SLEEP);
	}

	public static JobSelectInfo SearchJobRestNpc(Npc npc)
	{
		return SearchJobBedNpc(npc, TYPE.REST);
	}

	/// <summary>
	/// Player order: lie down in a free slot of this hospital bed. Not a hospital bed gives a null
	/// info (no button).
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoHospitalBed(Npc npc, BuildComponent buildComponent, bool isPlayerCommand)
	{
		BuildComponentBed bed = buildComponent as BuildComponentBed;
		if (bed == null || bed.Type != BuildComponentBed.BED_TYPE.HOSPITAL)
		{
			return JobSelectInfo.Null();
		}
		int slot = GetFreeBedSlotIndex(npc, bed);
		if (slot == -1)
		{
			return new JobSelectInfo(CreatureJobStay.JobInfo).RetInvalidWithMsg(JobSelectInfo.MSG_ALL_USED, JVF.INVALID.UNKNOWN);
		}
		return CreateJobSelectInfoSlot(npc, bed, slot, TYPE.HOSPITAL, isPlayerCommand);
	}

	/// <summary>
	/// Player order: go and stay at this table. Not a table gives a null info (no button).
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfo(Npc npc, BuildComponent buildComponent, bool isPlayerCommand)
	{
		if (!(buildComponent is BuildComponentTable))
		{
			return JobSelectInfo.Null();
		}
		return CreateJobSelectInfoSlot(npc, buildComponent, 0, TYPE.TABLE, isPlayerCommand);
	}
}
