/*
 * Runs the job a creature holds while it is out of action: dead, immobilized on the ground,
 * resting, sleeping or immobilized in a bed slot, or placed in a space program slot. On the
 * server, SendCreateJobServer and SendCreateJobInstantServer build one init message, apply it
 * locally through CreateFromNTS and send the same message out, so every side ends the old job and
 * ReInits a new one from identical data. UpdateStuff is the shared setup path: it stores the
 * component and slot, links the NPC into its slot, sets the stay pose and resets sleep timers.
 * FinishJob unlinks the slot and clears the stay controller; Save and Load persist type, slot and
 * component ID, and Load relinks the slot.
 */
using System;
using UnityEngine;

public class CreatureJobOffState : CreatureJob
{
	public CreatureJobOffState()
	{
	}

	/// <summary>
	/// base.ReInit runs first because UpdateStuff relies on CurrentNpc and CurrentCreature, which
	/// this class never assigns itself.
	/// </summary>
	protected void ReInit(Creature creature, TerrainBlock terrainBlock, BuildComponent buildComponent, int slotIndex, CreatureJobOffState.TYPE type)
	{
		base.ReInit(creature, CreatureJobOffState.JobInfo);
		this.UpdateStuff(creature, terrainBlock, buildComponent, slotIndex, type);
	}

	/// <summary>
	/// Save writes a single ID for whatever component the job holds, so that one
	/// BuildComponentBedID is looked up three times: as a plain component, as a bed and as a space
	/// program.
	/// </summary>
	public void Load(SaveCreatureJobOffState save)
	{
		this.ProgressState = save.ProgressState;
		this.Type = save.Type;
		this.SlotIndex = save.SlotIndex;
		// A saved slot of -1 falls back to the NPC's current bed slot index, or to 0 when the NPC
		// has no current bed slot.
		if (this.CurrentNpc != null && this.SlotIndex == -1)
		{
			this.SlotIndex = ((this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent != null) ? this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.Index : 0);
		}
		this.BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(save.BuildComponentBedID);
		this.BuildComponentBed = NTIdentityManager.GetObjectAs<BuildComponentBed>(save.BuildComponentBedID);
		this.BuildComponentSpaceProgram = NTIdentityManager.GetObjectAs<BuildComponentSpaceProgram>(save.BuildComponentBedID);
		if (this.CurrentNpc != null)
		{
			// Both links pass true to attach; FinishJob makes the same two calls with false and
			// the same SlotIndex to detach, so SlotIndex must stay unchanged between them.
			BedNpcSlot.TryLinkToBedDirect(this.CurrentNpc, this.BuildComponentBed, true, this.SlotIndex);
			global::BuildComponentSpaceProgram.SPNpcsInfo.TryLinkToSlotDirect(this.CurrentNpc, this.BuildComponentSpaceProgram, true, this.SlotIndex);
		}
	}

	/// <summary>
	/// The slot links come before SetStay, which reads the NPC's current bed slot and space program
	/// slot. Type is also assigned before SetStay because SetStay branches on it.
	/// </summary>
	private void UpdateStuff(Creature creature, TerrainBlock terrainBlock, BuildComponent buildComponent, int slotIndex, CreatureJobOffState.TYPE type)
	{
		this.BuildComponent = buildComponent;
		this.BuildComponentBed = (buildComponent as BuildComponentBed);
		this.BuildComponentSpaceProgram = (buildComponent as BuildComponentSpaceProgram);
		this.SlotIndex = slotIndex;
		BedNpcSlot.TryLinkToBedDirect(this.CurrentNpc, this.BuildComponentBed, true, this.SlotIndex);
		global::BuildComponentSpaceProgram.SPNpcsInfo.TryLinkToSlotDirect(this.CurrentNpc, this.BuildComponentSpaceProgram, true, this.SlotIndex);
		this.Type = type;
		this.SetStay(Creature.TryGetStatusControllerOfCreature(creature));
		// For any bed job, the move controller's item is cleared by passing two nulls.
		if (this.BuildComponentBed != null)
		{
			MoveController moveControllerOfCreature = Creature.TryGetMoveControllerOfCreature(creature);
			moveControllerOfCreature.SetMoveControllerAsItem(null, null);
		}
		CreatureStatusController creatureStatusController = Creature.TryGetStatusControllerOfCreature(this.CurrentCreature);
		// Only the server resets sleep timers at job start; FinishJob does the matching reset at
		// job end.
		if (NTSettings.IsServer())
		{
			creatureStatusController.StatusWantController.ResetSleepTimersFromJobStartServer();
		}
		// Only real sleep registers the shared-bed relationship, stamped with the current game
		// time. Rest and immobilized bed jobs do not.
		if (this.Type == CreatureJobOffState.TYPE.BED_SLEEP)
		{
			AIRelationShipManager.TryAddRSShareBed(this.BuildComponentBed, NTTimeManager.NTTimeGame);
		}
	}

	/// <summary>
	/// Applies an init message. Both server send methods call this locally before sending the same
	/// message. The old job is ended with reason dead if the creature is dead, otherwise
	/// immobilized. IS_BLOCK_REST_TIMER is held true only while that old job finishes, then cleared
	/// before the new job is set.
	/// </summary>
	public static void CreateFromNTS(NTS_CreatureJobOffStateInit nts)
	{
		TerrainBlock terrainBlock = MainManager.TerrainManager.TerrainBlocks[0, 0, 0];
		Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature);
		BuildComponent objectAs = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponent);
		Creature.TryGetStatusControllerOfCreature(creature).StatusWantController.IS_BLOCK_REST_TIMER = true;
		Creature.TryGetCreatureJobController(creature).SetNewNpcJob(null, (Creature.TryGetStatusControllerOfCreature(creature).IsDead() ? JobBase.JOB_FINISHREASON_ISDEAD : JobBase.JOB_FINISHREASON_ISIMMOBILIZED));
		Creature.TryGetStatusControllerOfCreature(creature).StatusWantController.IS_BLOCK_REST_TIMER = false;
		CreatureJobOffState creatureJobOffState = new CreatureJobOffState();
		creatureJobOffState.ReInit(creature, terrainBlock, objectAs, nts.SlotIndex, (CreatureJobOffState.TYPE)nts.Type);
		Creature.TryGetCreatureJobController(creature).SetNewNpcJob(creatureJobOffState, null);
		// With RecheckPos set, the creature is moved onto a terrain block found around its bed,
		// and the move is broadcast.
		if (nts.RecheckPos)
		{
			creatureJobOffState.RecheckPositionServer();
		}
	}

	/// <summary>
	/// Creates no new job. It casts the creature's current job to CreatureJobOffState and rebinds
	/// it to the given bed and slot. The current job must therefore already be an off state, or the
	/// cast throws InvalidCastException.
	/// </summary>
	public static CreatureJobOffState CreateInstantBed(Creature creature, BuildComponentBed buildComponentBed, int slotIndex, CreatureJobOffState.TYPE type)
	{
		TerrainBlock terrainBlock = MainManager.TerrainManager.TerrainBlocks[0, 0, 0];
		CreatureJobOffState creatureJobOffState = (CreatureJobOffState)Creature.TryGetCreatureJobController(creature).CurrentJob;
		creatureJobOffState.UpdateStuff(creature, terrainBlock, buildComponentBed, slotIndex, type);
		return creatureJobOffState;
	}

	/// <summary>
	/// Unlike CreateFromNTS, this runs only locally and sends no message. It does not block the
	/// rest timer while ending the old job. It passes a null component and slot 0, so both slot
	/// links receive no component.
	/// </summary>
	public static CreatureJobOffState CreateInstantGround(Creature creature, CreatureJobOffState.TYPE type)
	{
		TerrainBlock terrainBlock = MainManager.TerrainManager.TerrainBlocks[0, 0, 0];
		Creature.TryGetCreatureJobController(creature).SetNewNpcJob(null, (Creature.TryGetStatusControllerOfCreature(creature).IsDead() ? JobBase.JOB_FINISHREASON_ISDEAD : JobBase.JOB_FINISHREASON_ISIMMOBILIZED));
		CreatureJobOffState creatureJobOffState = new CreatureJobOffState();
		creatureJobOffState.ReInit(creature, terrainBlock, null, 0, type);
		Creature.TryGetCreatureJobController(creature).SetNewNpcJob(creatureJobOffState, null);
		return creatureJobOffState;
	}

	/// <summary>
	/// Each bed type reads ComfortLevel and HealingFactor from the item of the NPC's current bed
	/// slot, sends them, and places the creature at that slot's sleep transform. These branches
	/// need CurrentNpc with a non-null BedNpcSlotCurrent. BED_REST and BED_IMMOBILIZED both send
	/// LAY_IN_BED but differ in stay type. DEAD sets no stay.
	/// </summary>
	private void SetStay(CreatureStatusController sController)
	{
		if (this.Type == CreatureJobOffState.TYPE.BED_SLEEP)
		{
			StatusManager.NTSendSEREstControllerUpdateServer(sController, StatusManager.SE_STAY_CONTROLLER_UPDATE_TYPE.SLEEP_IN_BED, ((ItemBuildComponentBed)this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.BuildComponent.ItemBuildComponent).PSIBuildBedInfo.ComfortLevel, ((ItemBuildComponentBed)this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.BuildComponent.ItemBuildComponent).PSIBuildBedInfo.HealingFactor);
			sController.ReInitStayController(StatusStayController.STAY_TYPE.SLEEP_IN_BED, this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.TransformSleepPosition.position, this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.TransformSleepPosition.rotation);
		}
		if (this.Type == CreatureJobOffState.TYPE.BED_REST)
		{
			StatusManager.NTSendSEREstControllerUpdateServer(sController, StatusManager.SE_STAY_CONTROLLER_UPDATE_TYPE.LAY_IN_BED, ((ItemBuildComponentBed)this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.BuildComponent.ItemBuildComponent).PSIBuildBedInfo.ComfortLevel, ((ItemBuildComponentBed)this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.BuildComponent.ItemBuildComponent).PSIBuildBedInfo.HealingFactor);
			sController.ReInitStayController(StatusStayController.STAY_TYPE.REST_IN_BED, this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.TransformSleepPosition.position, this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.TransformSleepPosition.rotation);
		}
		if (this.Type == CreatureJobOffState.TYPE.BED_IMMOBILIZED)
		{
			StatusManager.NTSendSEREstControllerUpdateServer(sController, StatusManager.SE_STAY_CONTROLLER_UPDATE_TYPE.LAY_IN_BED, ((ItemBuildComponentBed)this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.BuildComponent.ItemBuildComponent).PSIBuildBedInfo.ComfortLevel, ((ItemBuildComponentBed)this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.BuildComponent.ItemBuildComponent).PSIBuildBedInfo.HealingFactor);
			sController.ReInitStayController(StatusStayController.STAY_TYPE.IMMOBILIZED_IN_BED, this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.TransformSleepPosition.position, this.CurrentNpc.NpcStatusController.BedNpcSlotCurrent.TransformSleepPosition.rotation);
		}
		// Ground immobilization changes only the animation, and is skipped when the creature is
		// not an NPC.
		if (this.Type == CreatureJobOffState.TYPE.IMMOBILIZED && this.CurrentNpc != null)
		{
			this.CurrentNpc.NpcAnimationController.SetImmobilized(this.CurrentNpc.NpcAnimationController.GetImmobilizedIndex());
		}
		// SPACESHIP uses the NPC's SPNpcSlot transform and sends no comfort update.
		if (this.Type == CreatureJobOffState.TYPE.SPACESHIP)
		{
			sController.ReInitStayController(StatusStayController.STAY_TYPE.SPACESHIP, this.CurrentNpc.NpcStatusController.SPNpcSlot.TransformPosition.position, this.CurrentNpc.NpcStatusController.SPNpcSlot.TransformPosition.rotation);
		}
	}

	/// <summary>
	/// Returns false when the creature has no job controller or its current job is not an off
	/// state.
	/// </summary>
	public static bool IsInBed(object creature)
	{
		CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(creature);
		return !(creatureJobController == null) && creatureJobController.CurrentJob is CreatureJobOffState && ((CreatureJobOffState)creatureJobController.CurrentJob).IsInBed();
	}

	/// <summary>
	/// If no terrain block is found around the bed, it logs and leaves the position as is.
	/// Otherwise it applies the move locally through ChangePosition, then sends the same message.
	/// </summary>
	public void RecheckPositionServer()
	{
		TerrainBlock terrainBlockOnlyAroundBed = AIF.GetTerrainBlockOnlyAroundBed(this.CurrentCreature);
		if (terrainBlockOnlyAroundBed == null)
		{
			Log.Writeln("Cannot reassign position | CreatureJobOffState");
			return;
		}
		NTS_CreatureChangePosition nts_CreatureChangePosition = new NTS_CreatureChangePosition
		{
			TimeStamp = NTTimeManager.NTTimeGame,
			NTIdentityIDCreature = this.CurrentCreature.NTIdentity.ID,
			NTIdentityIDTerrainBlock = NTIdentityManager.GetTerrainBlockNTID(terrainBlockOnlyAroundBed)
		};
		CreatureJobOffState.ChangePosition(nts_CreatureChangePosition);
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendNTMS_CreatureChangePositionServer(nts_CreatureChangePosition);
	}

	public static void ChangePositionClient(NTS_CreatureChangePosition nts)
	{
		CreatureJobOffState.ChangePosition(nts);
	}

	/// <summary>
	/// Shared by the server and client paths. It does nothing when either the creature ID or the
	/// terrain block ID fails to resolve.
	/// </summary>
	public static void ChangePosition(NTS_CreatureChangePosition nts)
	{
		Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature);
		TerrainBlock objectAs2 = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTIdentityIDTerrainBlock);
		if (objectAs == null || objectAs2 == null)
		{
			return;
		}
		MoveController moveControllerOfCreature = Creature.TryGetMoveControllerOfCreature(objectAs);
		moveControllerOfCreature.SetInstantForcedAt(objectAs2);
		Log.Writeln("Position rechecked | CreatureJobOffState");
	}

	/// <summary>
	/// Only the three bed types count as in bed; SPACESHIP, DEAD and IMMOBILIZED do not.
	/// </summary>
	public bool IsInBed()
	{
		return this.Type == CreatureJobOffState.TYPE.BED_SLEEP || this.Type == CreatureJobOffState.TYPE.BED_REST || this.Type == CreatureJobOffState.TYPE.BED_IMMOBILIZED;
	}

	public bool IsSleep()
	{
		return this.Type == CreatureJobOffState.TYPE.BED_SLEEP;
	}

	public bool IsRest()
	{
		return this.Type == CreatureJobOffState.TYPE.BED_REST;
	}

	/// <summary>
	/// The off state has no snuggle type of its own: CreatureJobStay hands a snuggle that reached
	/// the bed over as BED_SLEEP, which IsSleep answers.
	/// </summary>
	public bool IsSmig()
	{
		return false;
	}

	/// <summary>
	/// Takes the slot index and component from the creature's current bed slot, so that slot must
	/// be non-null. RecheckPos is fixed to false.
	/// </summary>
	public static void SendCreateJobInstantServer(Creature creature, CreatureJobOffState.TYPE type)
	{
		CreatureStatusController sController = Creature.TryGetStatusControllerOfCreature(creature);
		NTS_CreatureJobOffStateInit nts_CreatureJobOffStateInit = new NTS_CreatureJobOffStateInit
		{
			NTIdentityIDCreature = creature.NTIdentity.ID,
			TimeStamp = NTTimeManager.NTTimeGame,
			SlotIndex = sController.BedNpcSlotCurrent.Index,
			Type = (byte)type,
			NTIdentityIDBuildComponent = sController.BedNpcSlotCurrent.BuildComponent.NTIdentity.ID,
			RecheckPos = false
		};
		CreatureJobOffState.CreateFromNTS(nts_CreatureJobOffStateInit);
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobOffStateInitServer(nts_CreatureJobOffStateInit);
	}

	/// <summary>
	/// A null component is sent as ID -1. On the receiving side, that ID resolves into UpdateStuff
	/// as the component.
	/// </summary>
	public static void SendCreateJobServer(Creature creature, BuildComponent buildComponent, int slotIndex, CreatureJobOffState.TYPE type, bool recheckPos = false)
	{
		NTS_CreatureJobOffStateInit nts_CreatureJobOffStateInit = new NTS_CreatureJobOffStateInit
		{
			NTIdentityIDCreature = creature.NTIdentity.ID,
			TimeStamp = NTTimeManager.NTTimeGame,
			SlotIndex = slotIndex,
			Type = (byte)type,
			NTIdentityIDBuildComponent = ((buildComponent == null) ? (-1) : buildComponent.NTIdentity.ID),
			RecheckPos = recheckPos
		};
		CreatureJobOffState.CreateFromNTS(nts_CreatureJobOffStateInit);
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobOffStateInitServer(nts_CreatureJobOffStateInit);
	}

	/// <summary>
	/// After the base update, the only server check is whether a spaceship job's component is gone;
	/// nothing else runs afterward.
	/// </summary>
	public override void UpdateJobServer()
	{
		base.UpdateJobServer();
		if (!this.CheckSererValid())
		{
			return;
		}
	}

	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.CheckClientInvalid())
		{
			return;
		}
	}

	/// <summary>
	/// For SPACESHIP, a destroyed space program component makes the server finish the job with
	/// BUILDCOMPONENT_DESTROYED and report false. Every other type reports true.
	/// </summary>
	private bool CheckSererValid()
	{
		if (this.Type == CreatureJobOffState.TYPE.SPACESHIP && BMF.IsBCDestroyed(this.BuildComponentSpaceProgram))
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED);
			return false;
		}
		return true;
	}

	protected override bool CheckClientInvalid()
	{
		return base.CheckClientInvalid();
	}

	/// <summary>
	/// The base finish runs first. The slots are then unlinked with the stored SlotIndex and the
	/// stay controller is cleared. On the server, a NULL stay update with comfort 0 and healing 0
	/// is sent, and the sleep and rest timers are reset.
	/// </summary>
	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		base.FinishJob(npcJobFinishReason, nextJob);
		BedNpcSlot.TryLinkToBedDirect(this.CurrentNpc, this.BuildComponentBed, false, this.SlotIndex);
		global::BuildComponentSpaceProgram.SPNpcsInfo.TryLinkToSlotDirect(this.CurrentNpc, this.BuildComponentSpaceProgram, false, this.SlotIndex);
		CreatureStatusController creatureStatusController = Creature.TryGetStatusControllerOfCreature(this.CurrentCreature);
		creatureStatusController.ReInitStayControllerNull();
		if (NTSettings.IsServer())
		{
			StatusManager.NTSendSEREstControllerUpdateServer(creatureStatusController, StatusManager.SE_STAY_CONTROLLER_UPDATE_TYPE.NULL, 0, 0f);
			creatureStatusController.StatusWantController.ResetSleepTimersFromJobFinishServer();
			creatureStatusController.StatusWantController.ResetRestTimer();
		}
	}

	/// <summary>
	/// Returns null on an invalid client. In IDLE, each type maps to a language entry, and the bed
	/// types insert the bed item's title, so they need a non-null BuildComponentBed. Any case that
	/// is not matched falls back to the base description.
	/// </summary>
	public override string GetDescriptionFromJob()
	{
		if (this.IsClientInvalid)
		{
			return null;
		}
		if (this.ProgressState == CreatureJobOffState.PROGESSSTATE.IDLE)
		{
			if (this.Type == CreatureJobOffState.TYPE.DEAD)
			{
				return LanguageManager.GetEntry("creature_doing_dead00");
			}
			if (this.Type == CreatureJobOffState.TYPE.IMMOBILIZED)
			{
				return LanguageManager.GetEntry("creature_doing_immobilized00");
			}
			if (this.Type == CreatureJobOffState.TYPE.BED_SLEEP)
			{
				return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_bed_sleep"), new string[]
				{
					this.BuildComponentBed.ItemBuildComponent.PSIItem.Title
				});
			}
			if (this.Type == CreatureJobOffState.TYPE.BED_REST)
			{
				return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_bed_rest"), new string[]
				{
					this.BuildComponentBed.ItemBuildComponent.PSIItem.Title
				});
			}
			if (this.Type == CreatureJobOffState.TYPE.BED_IMMOBILIZED)
			{
				return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_bed_immobilized"), new string[]
				{
					this.BuildComponentBed.ItemBuildComponent.PSIItem.Title
				});
			}
			// The launch text is shown only when the owner's space program is in LAUNCH_SPACESHIP;
			// otherwise the enter text is shown.
			if (this.Type == CreatureJobOffState.TYPE.SPACESHIP)
			{
				BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(this.CurrentNpc.NTIdentity.OwnerID);
				if (buildComponentSpaceProgram != null && buildComponentSpaceProgram.State == AIEndEventManager.SP_STATE.LAUNCH_SPACESHIP)
				{
					return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("creature_doing_spaceship_launch00"), new string[0]);
				}
				return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_spaceprogram_enter01"), new string[0]);
			}
		}
		return base.GetDescriptionFromJob();
	}

	/// <summary>
	/// BuildComponentBedID stores whichever component the job holds, whether a bed, a space program
	/// or null, which is why Load resolves it three ways.
	/// </summary>
	public SaveCreatureJobOffState Save()
	{
		return new SaveCreatureJobOffState
		{
			ProgressState = this.ProgressState,
			Type = this.Type,
			BuildComponentBedID = NTIdentityManager.SaveBuildComponent(this.BuildComponent),
			SlotIndex = this.SlotIndex
		};
	}

	/// <summary>
	/// JobInfo names CreatureJobOffState as its job type and uses the go-there icon.
	/// </summary>
	public static JobInfo JobInfo = new JobInfo
	{
		TypeJob = typeof(CreatureJobOffState),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.GO_THERE
	};

	public CreatureJobOffState.PROGESSSTATE ProgressState;

	public CreatureJobOffState.TYPE Type;

	/// <summary>
	/// BuildComponent is the raw component. BuildComponentBed and BuildComponentSpaceProgram are
	/// typed views of it, filled by the as casts in UpdateStuff or resolved from the same ID in
	/// Load.
	/// </summary>
	public BuildComponent BuildComponent;

	public BuildComponentBed BuildComponentBed;

	public BuildComponentSpaceProgram BuildComponentSpaceProgram;

	/// <summary>
	/// The slot within the bed or space program. It is used for linking in UpdateStuff and Load and
	/// for unlinking in FinishJob.
	/// </summary>
	public int SlotIndex;

	public enum PROGESSSTATE
	{
		IDLE
	}

	/// <summary>
	/// Values travel as a byte in the init message and are cast back in CreateFromNTS, so
	/// reordering them changes what existing messages and saves mean.
	/// </summary>
	public enum TYPE
	{
		DEAD,
		IMMOBILIZED,
		BED_IMMOBILIZED,
		BED_REST,
		BED_SLEEP,
		SPACESHIP
	}
}
