/*
 * Runs an NPC job in which the NPC walks to another NPC or to a market table and then interacts
 * with it: talking, a relationship action (partner, marriage or break-up), or trading at a market
 * table either as the table's trader or as its customer. On the client, the static
 * CreateJobSelectInfo methods check preconditions and pack an NTS_CreatureJobInteractInit. On the
 * server, CheckNTSValidServer validates that NTS and rebuilds it from the resolved objects, and
 * CreateFromNTS then either builds a new job or reinitialises the NPC's current one. While the job
 * runs, UpdateJobServer and UpdateJobClient move ProgressState from GO_TO_OBJECT to INTERACT, and
 * the server re-validates the job on every update. Locks on the partner NPC and the table are
 * taken in ReInit or Load, released in FinishJob, and persisted through Save and Load as network
 * identity IDs.
 */
using UnityEngine;

//####################################################################################################################
//#
//#  >>> CreatureJobInteract class <<<
//#  
//#  Provides the job for an NPC .. the "NPC -> Talk" job.    
//#  This job is created if a client sends a job request to the server.  
//#  
//####################################################################################################################
public class CreatureJobInteract : CreatureJob
{
	// -------------------------------
	// constants
	// -------------------------------
	public enum PROGESSSTATE { GO_TO_OBJECT, INTERACT, FINISHED };
	/// <summary>
	/// Cast to and from a byte in the NTS, so reordering or inserting values changes what
	/// already-built NTS values mean. With MARKETTABLE_TRADER the NPC registers itself as the
	/// table's trader. With MARKETTABLE_YOU the NPC takes the table's "You" slot and interacts with
	/// whichever NPC holds the trader slot.
	/// </summary>
	public enum TYPE { INTERACT, TALK, MARKETTABLE_TRADER, MARKETTABLE_YOU, RELATIONSHIP }
	/// <summary>
	/// Only read for RELATIONSHIP jobs; every other job type is created here with NULL.
	/// </summary>
	public enum SUB_TYPE { NULL, RS_PARTNER, RS_MARRIAGE, RS_BREAKUP }


	// -------------------------------
	// NTR/NTS JobInfos
	// -------------------------------
	public static JobInfo JobInfo = new JobInfo() { TypeJob = typeof(CreatureJobInteract), NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.INTERACT_TALK };
	/// <summary>
	/// Shares its icon with JobInfo; used by both market table selection methods so those entries
	/// are still created as this job type.
	/// </summary>
	static public JobInfo NpcJobInfoTrader = new JobInfo() { TypeJob = typeof(CreatureJobInteract), NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.INTERACT_TALK };
	/// <summary>
	/// The three relationship infos differ only in icon, so each relationship action gets its own
	/// menu icon while creating the same job class.
	/// </summary>
	static public JobInfo NpcJobInfoRSPartner = new JobInfo() { TypeJob = typeof(CreatureJobInteract), NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.RS_PARTNER };
	static public JobInfo NpcJobInfoRSMarriage = new JobInfo() { TypeJob = typeof(CreatureJobInteract), NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.RS_MARRIAGE };
	static public JobInfo NpcJobInfoRSBreakUp = new JobInfo() { TypeJob = typeof(CreatureJobInteract), NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.RS_BREAKUP };


	// -------------------------------
	// instance vars
	// -------------------------------
	public PROGESSSTATE ProgressState;
	/// <summary>
	/// The TALK default is overwritten by ReInit and by Load, so it only matters for a job that is
	/// never initialised.
	/// </summary>
	public TYPE Type = TYPE.TALK;
	public SUB_TYPE SubType;
	/// <summary>
	/// The other NPC. It is null for a trader job until a customer arrives through
	/// ReInitTableInteraction, and null again after ReInitBackTableInteraction. The description
	/// code handles that null case for market table types.
	/// </summary>
	public Npc NpcInteract;
	/// <summary>
	/// When true, CheckValidServer also requires the partner to allow interaction from this NPC's
	/// owner on every server update.
	/// </summary>
	public bool IsInteractor;
	/// <summary>
	/// Tracks the partner's status controller so the approach path can be recomputed with melee
	/// hunting logic when the partner moves. It is reinitialised whenever the tracked partner
	/// changes.
	/// </summary>
	public CombatHuntController CombatHuntController = new CombatHuntController();
	/// <summary>
	/// Stays -1 for menu-created jobs. FinishJob passes it to the relationship stop call or to
	/// AIEventManager.
	/// </summary>
	public int EventID = -1;
	/// <summary>
	/// The market table. It is only set for market table types, because the other selection methods
	/// pass null for it.
	/// </summary>
	public BuildComponentInteraction BuildComponentInteraction;


	// -------------------------------
	// constructor
	// -------------------------------
	public CreatureJobInteract()
	{ }


	/// <summary>
	/// --- OWN ONLY ---
	/// Called on server side to init a job created by a client RPC function. 
	/// No need to be synced itself, because the this function could only be called by synced functions.
	/// </summary>
	protected void ReInit(Creature creature, NTS_CreatureJobInteractInit nts)
	{
		// The base ReInit must run first, because the lock calls below use CurrentCreature and
		// CurrentNpc. InitNTSAndPath then builds the walking path from the packed navigator data.
		ReInit(creature, JobInfo);
		InitNTSAndPath(nts.NTS_NpcJobNpcInit);

		this.Type = (TYPE)nts.Type;
		this.SubType = (SUB_TYPE)nts.SubType;
		this.EventID = nts.EventID;
		this.IsInteractor = nts.IsInteractor;
		// Both lookups resolve network IDs and may yield null, which is why each object is
		// null-checked before locking.
		this.BuildComponentInteraction = NTIdentityManager.GetObjectAs<BuildComponentInteraction>(nts.NTIdentityIDBuildComponentInteract);
		this.NpcInteract = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDObjectInteract);
		if (this.NpcInteract != null)
		{
			// Locks the partner under this NPC's owner ID. The selection methods refuse a locked
			// target with a "used" message, and FinishJob releases the lock.
			NpcInteract.NpcInteractController.LockInteraction(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
			// Starts tracking the partner so the server can re-path if the partner walks away.
			this.CombatHuntController.ReInit(NpcInteract.NpcStatusController);
		}
		if (this.Type == TYPE.MARKETTABLE_TRADER)
		{
			if (this.BuildComponentInteraction != null)
			{
				// The trader locks both the table itself and the table's trader slot. FinishJob
				// releases both in the same pair.
				this.BuildComponentInteraction.SetLockedNT(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
				this.BuildComponentInteraction.TProgressLockInteractionTrader.SetLockedNT(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
			}
		}
		else if (this.Type == TYPE.MARKETTABLE_YOU)
		{
			if (this.BuildComponentInteraction != null)
			{
				// The customer locks only the "You" slot, leaving the table and the trader slot to
				// the trader's own job.
				this.BuildComponentInteraction.TProgressLockInteractionYou.SetLockedNT(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
			}
		}
		else
		{
			// For talk and relationship jobs, marks the NPC as on its way. The selection methods
			// check this flag on a target and report it as already interacting. FinishJob clears
			// the flag.
			CurrentNpc.NpcInteractController.IsOnWayToInteraction = true;
		}

		// An NTS with IsInteract set starts the job directly in INTERACT without walking first.
		// Forced interactions build it this way; CreateJobSelectInfoForcedInteraction passes true.
		if (nts.IsInteract)
		{
			this.ProgressState = PROGESSSTATE.INTERACT;
			// The work progress icon is only enabled for NPCs owned by a player, not for AI-owned
			// NPCs.
			if (AIPlayerManager.IsPlayer(this.CurrentNpc.NTIdentity.OwnerID))
			{
				this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue();
			}
			CurrentNpc.NpcInteractController.IsInteracting = true;
		}
	}

	/// <summary>
	/// --- OWN ONLY ---
	/// </summary>
	public void ReInitTableInteraction(Creature creature, NTS_CreatureJobInteractInit nts)
	{
		// Called on an NPC whose current job is already a market table interaction. It adds the
		// partner to the running job without touching its path, type or table locks.
		this.EventID = nts.EventID;
		this.IsInteractor = nts.IsInteractor;
		// Only when IsInteractor is false does this side resolve the partner from the NTS and lock
		// it, matching the lock that ReInit would take.
		if (!nts.IsInteractor)
		{
			this.NpcInteract = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDObjectInteract);
			this.NpcInteract.NpcInteractController.LockInteraction(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
		}
		// Points the hunt tracker at the current partner so later melee re-pathing follows the new
		// partner.
		this.CombatHuntController.ReInit(NpcInteract.NpcStatusController);
	}

	/// <summary>
	/// --- OWN ONLY ---
	/// </summary>
	public void ReInitBackTableInteraction(Creature creature, NTS_CreatureJobInteractInit nts)
	{
		// Releases the partner lock and drops the partner. The job then reads as a trader without
		// a customer, and the description falls back to the tader01 text.
		NpcInteract.NpcInteractController.LockInteraction(this.CurrentCreature, false, this.CurrentCreature.NTIdentity.OwnerID);
		NpcInteract = null;
		// The table may have been destroyed while the customer was there, so this NPC is only
		// re-registered as the trader while the table still exists.
		if (!BMF.IsBCDestroyed(BuildComponentInteraction))
		{
			BuildComponentInteraction.SetUpFromNpcTrader(this.CurrentNpc);
		}
		Log.Writeln(Log.INFO, "Back to default Interaction | " + this.CurrentNpc.CreatureControlInfo.FirstName);
	}

	/// <summary>
	/// --- OWN ONLY ---
	/// </summary>
	public void Load(SaveCreatureJobInteract save)
	{
		// Plain fields are restored first; object references are then re-resolved from their saved
		// network IDs.
		this.ProgressState = save.ProgressState;
		this.Type = save.Type;
		this.SubType = save.SubType;
		this.EventID = save.EventID;
		this.IsInteractor = save.IsInteractor;
		this.BuildComponentInteraction = NTIdentityManager.GetObjectAs<BuildComponentInteraction>(save.BuildComponentInteractionID);
		this.NpcInteract = NTIdentityManager.GetObjectAs<Npc>(save.InteractObject);
		if (this.NpcInteract != null)
		{
			// Save stores no lock state, so the partner lock that ReInit would have taken is taken
			// again here.
			NpcInteract.NpcInteractController.LockInteraction(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
		}
		// Re-takes the same table locks per type as ReInit. A job saved mid-interaction also gets
		// its progress icon back for player-owned NPCs.
		if (this.Type == TYPE.MARKETTABLE_TRADER)
		{
			if (this.BuildComponentInteraction != null)
			{
				this.BuildComponentInteraction.SetLockedNT(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
				this.BuildComponentInteraction.TProgressLockInteractionTrader.SetLockedNT(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);
			}
			// SetUpFromNpcTrader is otherwise only called on arrival in the update methods. A
			// trader saved while already at the table therefore has to be registered again here.
			if (this.ProgressState == PROGESSSTATE.INTERACT)
			{
				this.BuildComponentInteraction.SetUpFromNpcTrader(this.CurrentNpc);
				if (AIPlayerManager.IsPlayer(this.CurrentNpc.NTIdentity.OwnerID))
				{
					this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue();
				}
			}
		}
		else if (this.Type == TYPE.MARKETTABLE_YOU)
		{
			if (this.BuildComponentInteraction != null)
			{
				this.BuildComponentInteraction.TProgressLockInteractionYou.SetLockedNT(this.CurrentCreature, true, this.CurrentCreature.NTIdentity.OwnerID);

			}
			if (this.ProgressState == PROGESSSTATE.INTERACT)
			{
				if (AIPlayerManager.IsPlayer(this.CurrentNpc.NTIdentity.OwnerID))
				{
					this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue();
				}
			}
		}
		else
		{
			if (this.ProgressState == PROGESSSTATE.INTERACT)
			{
				if (AIPlayerManager.IsPlayer(this.CurrentNpc.NTIdentity.OwnerID))
				{
					this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitTrue();
				}
			}
		}
		// The hunt controller restores its own state from its sub-save, after the partner has been
		// resolved.
		this.CombatHuntController.Load(save.SaveCombatHuntController);
	}

	/// <summary>
	/// Takes one of three branches. (1) IsInteract with a market table type reuses the NPC's
	/// current job through ReInitTableInteraction. (2) IsBackToTable reuses it through
	/// ReInitBackTableInteraction. (3) Otherwise the old job is replaced by a new one.
	/// </summary>
	public static CreatureJobInteract CreateFromNTS(NTS_CreatureJobInteractInit nts)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);

		// The forced market table request passes IsInteract true and lands here. The NPC's current
		// job must already be a CreatureJobInteract, because the cast result is used directly.
		if (nts.IsInteract && ((TYPE)nts.Type == TYPE.MARKETTABLE_TRADER || (TYPE)nts.Type == TYPE.MARKETTABLE_YOU))
		{
			CreatureJobInteract job = npc.NpcJobController.CurrentJob as CreatureJobInteract;
			job.ReInitTableInteraction(npc, nts);
			return job;
		}
		else if (nts.IsBackToTable)
		{
			CreatureJobInteract job = npc.NpcJobController.CurrentJob as CreatureJobInteract;
			job.ReInitBackTableInteraction(npc, nts);
			return job;
		}
		else
		{
			// Finishes the previous job first, using the finish reason index carried in the NTS.
			// Its locks and flags are therefore released before the new job's ReInit takes new
			// ones.
			npc.NpcJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
			CreatureJobInteract job = new CreatureJobInteract();
			// The job is fully initialised before SetNewNpcJob makes it current.
			job.ReInit(npc, nts);
			npc.NpcJobController.SetNewNpcJob(job, null);
			return job;
		}
	}


	// -------------------------------
	// methods: JobBase
	// -------------------------------
	public override string GetDescriptionFromJob()
	{
		// Picks the text key from ProgressState, Type and SubType. Example: RELATIONSHIP with
		// RS_MARRIAGE in INTERACT yields "creature_doing_interact_relationship_marriage_01" filled
		// with the partner's first name. Combinations no branch matches, such as FINISHED, an
		// INTERACT type or a relationship with SubType NULL, fall through to the base description.
		if (IsClientInvalid)
		{
			return null;
		}
		if (this.ProgressState == PROGESSSTATE.GO_TO_OBJECT)
		{
			if (this.Type == TYPE.TALK)
			{
				return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_talk00", NpcInteract.CreatureControlInfo.FirstName);
			}
			else if (this.Type == TYPE.MARKETTABLE_TRADER)
			{
				// A trader walking to its table has no partner yet, so the text takes no name.
				return LanguageManager.GetEntryAndReplaceValuesJob("colonist_doing_bcinteraction_tader00");
			}
			else if (this.Type == TYPE.MARKETTABLE_YOU)
			{
				// A customer on the way reuses the talk text, naming the trader it will meet.
				return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_talk00", NpcInteract.CreatureControlInfo.FirstName);
			}
			else if (this.Type == TYPE.RELATIONSHIP)
			{
				if (this.SubType == SUB_TYPE.RS_PARTNER)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_relationship_partner_00", NpcInteract.CreatureControlInfo.FirstName);
				}
				else if (this.SubType == SUB_TYPE.RS_MARRIAGE)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_relationship_marriage_00", NpcInteract.CreatureControlInfo.FirstName);
				}
				else if (this.SubType == SUB_TYPE.RS_BREAKUP)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_relationship_breakup_00", NpcInteract.CreatureControlInfo.FirstName);
				}
			}
		}
		else if (this.ProgressState == PROGESSSTATE.INTERACT)
		{
			if (this.Type == TYPE.TALK)
			{
				return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_talk01", NpcInteract.CreatureControlInfo.FirstName);
			}
			else if (this.Type == TYPE.MARKETTABLE_TRADER)
			{
				// At the table, a trader without a customer shows tader01; with a customer it
				// shows tader02 and the customer's name.
				if (this.NpcInteract == null)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("colonist_doing_bcinteraction_tader01");
				}
				return LanguageManager.GetEntryAndReplaceValuesJob("colonist_doing_bcinteraction_tader02", NpcInteract.CreatureControlInfo.FirstName);
			}
			else if (this.Type == TYPE.MARKETTABLE_YOU)
			{
				// The customer at the table takes the same two texts as the trader. Its partner is
				// the trader, so the name shown is the trader's.
				if (this.NpcInteract == null)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("colonist_doing_bcinteraction_tader01");
				}
				return LanguageManager.GetEntryAndReplaceValuesJob("colonist_doing_bcinteraction_tader02", NpcInteract.CreatureControlInfo.FirstName);
			}
			else if (this.Type == TYPE.RELATIONSHIP)
			{
				if (this.SubType == SUB_TYPE.RS_PARTNER)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_relationship_partner_01", NpcInteract.CreatureControlInfo.FirstName);
				}
				else if (this.SubType == SUB_TYPE.RS_MARRIAGE)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_relationship_marriage_01", NpcInteract.CreatureControlInfo.FirstName);
				}
				else if (this.SubType == SUB_TYPE.RS_BREAKUP)
				{
					return LanguageManager.GetEntryAndReplaceValuesJob("creature_doing_interact_relationship_breakup_01", NpcInteract.CreatureControlInfo.FirstName);
				}
			}
		}
		return base.GetDescriptionFromJob();
	}

	/// <summary>
	/// --- CALLED BY SERVER ONLY ---
	/// </summary>
	public override void UpdateJobServer()
	{
		// The base update runs first. CheckValidServer finishes the job itself when it fails, so
		// nothing after it may run on a false result.
		base.UpdateJobServer();
		if (!CheckValidServer())
		{
			return;
		}

		if (this.ProgressState == PROGESSSTATE.GO_TO_OBJECT)
		{
			// Moves along the path. IS_INVALID ends this update, and IS_READY means the path
			// target has been reached.
			JobBase.STATUS_PROGRESSSTATE progressState = UpdateNpcJobGoingToTerrainBlock();
			if (progressState == STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (progressState == STATUS_PROGRESSSTATE.IS_READY)
			{
				if (this.Type == TYPE.MARKETTABLE_TRADER)
				{
					// On arrival the trader registers itself at the table, then switches to
					// INTERACT.
					BuildComponentInteraction.SetUpFromNpcTrader(this.CurrentNpc);
					this.ProgressState = PROGESSSTATE.INTERACT;
				}
				else if (this.Type == TYPE.MARKETTABLE_YOU)
				{
					// The state is switched before the attempt. If the manager cannot start the
					// table interaction, the job is finished with INTERACTION_INVALID and the
					// update stops.
					this.ProgressState = PROGESSSTATE.INTERACT;
					// The partner is whichever object currently holds the table's trader slot
					// lock, cast to an Npc.
					bool success = InteractionManager.TryForceNpcInteractionMarketTableServer(this.CurrentNpc, BuildComponentInteraction.TProgressLockInteractionTrader.GetReferencedObject() as Npc, BuildComponentInteraction, TerrainPathNavigator.LastTerrainBlockTargetAIPath);
					if (!success)
					{
						NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
						return;
					}
				}
			}
			// For talk and relationship jobs this runs on every update in GO_TO_OBJECT, not only
			// on arrival. The hunt controller may re-path after the partner, and the interaction
			// manager gets a chance to start the interaction on each update. This method never
			// switches these types to INTERACT itself.
			if (this.Type != TYPE.MARKETTABLE_TRADER && this.Type != TYPE.MARKETTABLE_YOU)
			{
				if (this.Type == TYPE.RELATIONSHIP)
				{
					UpdateHuntingControllerServer();
					// Relationship jobs use the relationship entry point. Both calls pass Type and
					// SubType along, together with the current path target.
					InteractionManager.TryForceNpcInteractionRelationShipServer(this.CurrentNpc, NpcInteract, TerrainPathNavigator.LastTerrainBlockTargetAIPath, this.Type, this.SubType);
				}
				else
				{
					UpdateHuntingControllerServer();
					InteractionManager.TryForceNpcInteractionServer(this.CurrentNpc, NpcInteract, TerrainPathNavigator.LastTerrainBlockTargetAIPath, this.Type, this.SubType);
				}
			}
		}
		// In INTERACT, talk and relationship NPCs keep turning toward their partner each update.
		// Market table NPCs keep the end rotation packed into their NTS.
		if (this.ProgressState == PROGESSSTATE.INTERACT)
		{
			if (this.Type != TYPE.MARKETTABLE_TRADER && this.Type != TYPE.MARKETTABLE_YOU)
			{
				CalculateRotation();
			}
		}
		// Once FINISHED is reached, the next server update ends the job with the normal finished
		// reason.
		if (this.ProgressState == PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// --- CALLED BY SERVER ONLY ---
	/// </summary>
	private bool CheckValidServer()
	{
		// Runs type-specific checks, then common partner checks; every failure finishes the job
		// before returning false. A trader has no type-specific check. A relationship job returns
		// after its own checks and never reaches the common block below.
		if (this.Type == TYPE.MARKETTABLE_TRADER)
		{
		}
		else if (this.Type == TYPE.MARKETTABLE_YOU)
		{
			// The customer job is invalid once the table's trader slot is held by a different NPC
			// from the one this job targets.
			if (this.BuildComponentInteraction.TProgressLockInteractionTrader.GetReferencedObject() != NpcInteract)
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
			// A trader without an AI controller has no AI target to compare below, so the customer
			// job ends.
			if (this.BuildComponentInteraction.NpcTrader == null || this.BuildComponentInteraction.NpcTrader.AIController == null)
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
			// The trader's AI target player must equal the dialog interaction ID computed for this
			// customer–trader pair. This is the same check the customer selection menu makes,
			// repeated on every update.
			int aiPlayerID = this.BuildComponentInteraction.NpcTrader.AIController.GetAIPlayerIDTarget();
			int aiPlayerIDFromDialog = AIDF.GetRightDialogInteractionID(this.CurrentNpc, this.BuildComponentInteraction.NpcTrader);
			if (aiPlayerID != aiPlayerIDFromDialog)
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
		}
		else if (this.Type == TYPE.RELATIONSHIP)
		{
			// A relationship partner entering combat or melee cancels the job. The
			// IsInteractionAllowed check further down does not apply to relationship jobs.
			if (NpcInteract.CreatureCombatController.IsInCombatState)
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
			if (NpcInteract.CreatureCombatController.IsInMeleeCombat)
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
			return true;
		}
		// Reached by talk jobs and both market table types. For a trader job it only applies once
		// a customer partner is set.
		if (NpcInteract != null)
		{
			if (NpcInteract.CreatureCombatController.IsInCombatState)
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
			if (NpcInteract.CreatureCombatController.IsInMeleeCombat)
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
			// Only the initiating side re-checks whether the partner still allows interaction from
			// this owner.
			if (this.IsInteractor && !NpcInteract.NpcInteractController.IsInteractionAllowed(this.CurrentNpc.NTIdentity.OwnerID))
			{
				NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_INTERACTION_INVALID);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// UpdateMelee returning true means the partner has moved enough to need a new approach. A
	/// melee-range block is then computed from the last path target, and the tracker is reset to
	/// the partner's new state. A found block is sent as a path update; no block finishes the job
	/// with NOPATH.
	/// </summary>
	private void UpdateHuntingControllerServer()
	{
		if (this.CombatHuntController.UpdateMelee(Creature.TryGetStatusControllerOfCreature(CurrentCreature), NpcInteract.NpcStatusController))
		{
			TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(Creature.TryGetStatusControllerOfCreature(CurrentCreature), NpcInteract.NpcStatusController, TerrainPathNavigator.LastTerrainBlockTargetAIPath);
			this.CombatHuntController.ReInit(NpcInteract.NpcStatusController);
            if (terrainBlock != null)
            {
                SendPathUpdateServer(terrainBlock);
            }
            else
            {
                NpcJobManager.FinishJobServer(this.CurrentCreature, JOB_FINISHREASON_NOPATH);
            }
		}
	}

	/// <summary>
	/// --- CALLED BY SERVER AND CLIENTS ---
	/// Calculates the current direction to the target weh
	/// looking at each other.
	/// </summary>
	private void CalculateRotation()
	{
		// The head angle aims the head between the two aim midpoints. The end rotation turns the
		// body in the horizontal direction of the partner. Example: a partner one unit along +X
		// gives LookRotation euler angles (0, 90, 0).
		CurrentNpc.NpcAnimationController.CalculateHeadAngleXToTarget(
			CurrentNpc.NpcStatusController.GetAimMiddlePosition(),
			NpcInteract.NpcStatusController.GetAimMiddlePosition()
		);
		this.TerrainPathNavigator.SetEndRotation(Quaternion.LookRotation((NpcInteract.transform.position - CurrentCreature.transform.position).normalized, Vector3.up).eulerAngles);
	}

	private void SendPathUpdateServer(TerrainBlock terrainBlockTarget)
	{
		// The update is applied locally through NTSPathUpdateAction before it is sent, so the
		// server's job changes state in the same way as the receivers' jobs.
		NTS_NpcJobCombatMeleePathUpdate nts = new NTS_NpcJobCombatMeleePathUpdate()
		{
			Type = NTS_NpcJobCombatMeleePathUpdate.TYPE.INTERACT
		};
		nts.NTS_CreatureJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(this.CurrentCreature, terrainBlockTarget);
		this.NTSPathUpdateAction(nts);
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatMeleePathUpdateServer(nts);
	}

	/// <summary>
	/// Re-initialises the path from the new target and clears the reached targets so arrival is
	/// detected afresh. It also returns to GO_TO_OBJECT, even if the job was already interacting.
	/// </summary>
	public void NTSPathUpdateAction(NTS_NpcJobCombatMeleePathUpdate nts)
	{
		ReInitPath(nts.NTS_CreatureJobNpcInit);
		ResetReachedTerrainPathTargets();
		this.ProgressState = PROGESSSTATE.GO_TO_OBJECT;
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// </summary>
	public override void UpdateJobClient()
	{
		// Mirrors the server update but only walks and rotates; validity is handled by
		// CheckClientInvalid. Unlike the server, the client switches every type to INTERACT on
		// arrival.
		base.UpdateJobClient();
		if (CheckClientInvalid())
		{
			return;
		}

		if (this.ProgressState == PROGESSSTATE.GO_TO_OBJECT)
		{
			JobBase.STATUS_PROGRESSSTATE progressState = UpdateNpcJobGoingToTerrainBlock();
			if (progressState == STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (progressState == STATUS_PROGRESSSTATE.IS_READY)
			{
				if (this.Type == TYPE.MARKETTABLE_TRADER)
				{
					// The client registers the trader at the table on arrival too, matching the
					// server step, so both sides show the same trader.
					BuildComponentInteraction.SetUpFromNpcTrader(this.CurrentNpc);
				}
				this.ProgressState = PROGESSSTATE.INTERACT;
			}
		}
		if (this.ProgressState == PROGESSSTATE.INTERACT)
		{
			if (this.Type != TYPE.MARKETTABLE_TRADER && this.Type != TYPE.MARKETTABLE_YOU)
			{
				CalculateRotation();
			}
		}
		if (this.ProgressState == PROGESSSTATE.FINISHED)
		{
		}
	}

	/// <summary>
	/// A market table job whose table did not resolve is marked invalid. The base check then
	/// decides, and its result also covers the flag just set.
	/// </summary>
	protected override bool CheckClientInvalid()
	{
		if (this.IsClientInvalid)
		{
			return true;
		}
		if (this.Type == TYPE.MARKETTABLE_TRADER || this.Type == TYPE.MARKETTABLE_YOU)
		{
			if (this.BuildComponentInteraction == null)
			{
				SetIsClientInvalid();
			}
		}
		return base.CheckClientInvalid();
	}

	/// <summary>
	/// A market table job whose table ID did not resolve is reported as having a destroyed build
	/// component. Null means there is no reason to finish the job.
	/// </summary>
	public override JobFinishReason CheckIfJobAlreadyValidServer()
	{
		if (this.Type == TYPE.MARKETTABLE_TRADER || this.Type == TYPE.MARKETTABLE_YOU)
		{
			if (this.BuildComponentInteraction == null)
			{
				return JOB_FINISHREASON_BUILDCOMPONENT_DESTROYED;
			}
		}
		return null;
	}

	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		// The base finish runs first. This NPC's UI icon and interaction flags are then cleared,
		// and afterwards the partner and table locks taken in ReInit or Load are released.
		base.FinishJob(npcJobFinishReason, nextJob);
		this.CurrentNpc.UIIconWorkProgressPanelScript.ReInitFalse();
		this.CurrentNpc.NpcInteractController.IsOnWayToInteraction = false;
		this.CurrentNpc.NpcInteractController.IsInteracting = false;

		if (this.NpcInteract != null)
		{
			// Unlocks the partner under the same owner ID used when locking, then asks the
			// interaction manager to stop any running interaction between the two.
			NpcInteract.NpcInteractController.LockInteraction(this.CurrentCreature, false, this.CurrentCreature.NTIdentity.OwnerID);
			InteractionManager.TryStopNpcInteractionServer(this.CurrentNpc, NpcInteract);
		}
		if (this.Type == TYPE.MARKETTABLE_TRADER)
		{
			if (this.BuildComponentInteraction != null)
			{
				// The trader is unregistered from the table before both of the table's locks are
				// released.
				this.BuildComponentInteraction.SetUpFromNpcTrader(null);
				this.BuildComponentInteraction.SetLockedNT(this.CurrentCreature, false, this.CurrentCreature.NTIdentity.OwnerID);
				this.BuildComponentInteraction.TProgressLockInteractionTrader.SetLockedNT(this.CurrentCreature, false, this.CurrentCreature.NTIdentity.OwnerID);
			}
		}
		else if (this.Type == TYPE.MARKETTABLE_YOU)
		{
			if (this.BuildComponentInteraction != null)
			{
				this.BuildComponentInteraction.TProgressLockInteractionYou.SetLockedNT(this.CurrentCreature, false, this.CurrentCreature.NTIdentity.OwnerID);
			}
		}
		// Relationship jobs stop through the relationship call with their EventID. Every other
		// type removes its AI event by EventID, which is -1 for menu-created jobs.
		if (Type == TYPE.RELATIONSHIP)
		{
			InteractionManager.TryStopNpcInteractionReleationShipServer(this.CurrentNpc, this.NpcInteract, this.EventID);
		}
		else
		{
			AIEventManager.TryRemoveAIEventInteractionServer(this.EventID);
		}
	}


	// -------------------------------
	// methods: Static
	// -------------------------------

	//#########################################################
	//#
	//# --- Check Valid ---
	//#
	//#########################################################
	public static bool CheckNTSValidServer(ref NTS_CreatureJobInteractInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		// Dispatches on the packed type. A byte that matches none of the four types returns false
		// without setting the invalid reason.
		TYPE type = (TYPE)nts.Type;
		if (type == TYPE.TALK)
		{
			return CheckNTSValidServerDefault(ref nts, ref invalid, ownerID);
		}
		else if (type == TYPE.RELATIONSHIP)
		{
			return CheckNTSValidServerRelationShip(ref nts, ref invalid, ownerID);
		}
		else if (type == TYPE.MARKETTABLE_TRADER)
		{
			return CheckNTSValidServerMarketTableTrader(ref nts, ref invalid, ownerID);
		}
		else if (type == TYPE.MARKETTABLE_YOU)
		{
			return CheckNTSValidServerMarketTableYou(ref nts, ref invalid, ownerID);
		}
		return false;
	}

	/// <summary>
	/// Checks the creature and its owner first, then the partner, then the path data; the first
	/// failure stops the checks. On success the NTS is rebuilt with CreateNTS from the resolved
	/// objects, so IsForced returns to its default here.
	/// </summary>
	public static bool CheckNTSValidServerDefault(ref NTS_CreatureJobInteractInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		Npc npcInteract = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDObjectInteract);
		BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponentInteract);
		TYPE type = (TYPE)nts.Type;
		SUB_TYPE subType = (SUB_TYPE)nts.SubType;

		if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		if (!JVF.CheckNpcInteractValid(npcInteract, npc, nts.IsInteract, nts.IsInteractor, false, ref invalid))
		{
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
		{
			return false;
		}
		nts = CreateNTS(npc, npcInteract, buildComponent, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, subType, nts.EventID, nts.IsInteract, nts.IsInteractor, nts.IsBackToTable, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		return true;
	}

	/// <summary>
	/// Same order as the default check, but the partner check also receives IsForced and the sub
	/// type so relationship rules can be applied.
	/// </summary>
	public static bool CheckNTSValidServerRelationShip(ref NTS_CreatureJobInteractInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		Npc npcInteract = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDObjectInteract);
		BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponentInteract);
		TYPE type = (TYPE)nts.Type;
		SUB_TYPE subType = (SUB_TYPE)nts.SubType;

		if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		if (!JVF.CheckNpcInteractRelationShipValid(npcInteract, npc, nts.IsInteract, nts.IsInteractor, nts.IsForced, subType, ref invalid))
		{
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
		{
			return false;
		}
		// The rebuilt NTS keeps the forced flag by choosing the matching builder, because
		// CreateNTS does not set IsForced.
		if (nts.IsForced)
		{
			nts = CreateNTSForced(npc, npcInteract, buildComponent, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, subType, nts.EventID, nts.IsInteract, nts.IsInteractor, nts.IsBackToTable, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		}
		else
		{
			nts = CreateNTS(npc, npcInteract, buildComponent, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, subType, nts.EventID, nts.IsInteract, nts.IsInteractor, nts.IsBackToTable, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		}
		return true;
	}

	static bool CheckNTSValidServerMarketTableTrader(ref NTS_CreatureJobInteractInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		Npc npcInteract = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDObjectInteract);
		BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponentInteract);
		TYPE type = (TYPE)nts.Type;
		SUB_TYPE subType = (SUB_TYPE)nts.SubType;

		if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		// The last flag is false only for a trader request that is arriving or returning to the
		// table. Example: IsInteract false and IsBackToTable false make it true.
		if (!JVF.CheckBuildComponentInteractionMarketTableTraderValid(npc, buildComponent, ref invalid, !((nts.IsInteract || nts.IsBackToTable) && type == TYPE.MARKETTABLE_TRADER)))
		{
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
		{
			return false;
		}
		nts = CreateNTS(npc, npcInteract, buildComponent, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, subType, nts.EventID, nts.IsInteract, nts.IsInteractor, nts.IsBackToTable, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		return true;
	}

	static bool CheckNTSValidServerMarketTableYou(ref NTS_CreatureJobInteractInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		Npc npcInteract = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDObjectInteract);
		BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts.NTIdentityIDBuildComponentInteract);
		TYPE type = (TYPE)nts.Type;
		SUB_TYPE subType = (SUB_TYPE)nts.SubType;

		if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
		{
			return false;
		}
		// As for the trader, except that only IsInteract clears the flag, because the customer has
		// no back-to-table branch.
		if (!JVF.CheckBuildComponentInteractionMarketTableYouValid(npc, buildComponent, ref invalid, !(nts.IsInteract && type == TYPE.MARKETTABLE_YOU)))
		{
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
		{
			return false;
		}
		nts = CreateNTS(npc, npcInteract, buildComponent, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), type, subType, nts.EventID, nts.IsInteract, nts.IsInteractor, nts.IsBackToTable, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		return true;
	}
	
	//#########################################################
	//#
	//# --- Find Job ---
	//#
	//#########################################################
	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// forced job against myself
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoForcedBackToMarketTableTrader(Creature creature, BuildComponentInteraction buildComponent, TerrainBlock terrainBlockTarget, TYPE type, SUB_TYPE subType)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(JobInfo);
		// Packs a request with no partner, event 0, IsInteract false and IsBackToTable true. On
		// the server, CreateFromNTS routes it to ReInitBackTableInteraction on the trader's
		// current job.
		jobSelectInfo.NTS = CreateNTS(creature, null, buildComponent, terrainBlockTarget, type, subType, 0, false, false, true, -1);
		return jobSelectInfo.RetValidWithMsg(string.Empty);
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// forced job against creatureTarget
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoForcedInteraction(Creature creature, Creature creatureTarget, TerrainBlock terrainBlockTarget, TYPE type, SUB_TYPE subType, bool isInteractor, int eventID)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(JobInfo);
		// IsInteract true makes ReInit start the job in INTERACT. CreateNTSForced sets IsForced,
		// which the relationship validator reads.
		jobSelectInfo.NTS = CreateNTSForced(creature, creatureTarget, null, terrainBlockTarget, type, subType, eventID, true, isInteractor, false, -1);
		return jobSelectInfo.RetValidWithMsg(string.Empty);
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// forced job against creatureTarget at a market table
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoForcedMarketTableInteraction(Creature creature, Creature creatureTarget, BuildComponentInteraction buildComponent, TerrainBlock terrainBlockTarget, TYPE type, SUB_TYPE subType, bool isInteractor, int eventID)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(JobInfo);
		// IsInteract true with a market table type makes CreateFromNTS reuse the receiving NPC's
		// current table job instead of building a new one.
		jobSelectInfo.NTS = CreateNTS(creature, creatureTarget, buildComponent, terrainBlockTarget, type, subType, eventID, true, isInteractor, false, -1);
		return jobSelectInfo.RetValidWithMsg(string.Empty);
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// Creates and returns a job info for "NPC -> Talk"
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfo(Creature creature, StatusController statusControllerTarget)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(JobInfo);
		// RetNull hides the option where it cannot apply. RetInvalidWithMsg shows it greyed out
		// with the job text plus a reason. Checks run in order, so the first failing check decides
		// which message appears.
		if (!(statusControllerTarget is NpcStatusController))
		{
			return jobSelectInfo.RetNull();
		}
		string jobText = LanguageManager.GetEntryAndReplaceValues("colonist_job_interact_talk", statusControllerTarget.GetName());
		CreatureStatusController ownStatusController = Creature.TryGetStatusControllerOfCreature(creature);
		Npc npc = creature as Npc;
		Npc npcTarget = statusControllerTarget.ReferencedObject as Npc;
		if (npc == null || npcTarget == null)
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.IsInteractionBlocked() || npcTarget.IsInteractionBlocked())
		{
			return jobSelectInfo.RetNull();
		}
		// A target that is trading at a market table turns "talk" into a customer request at that
		// table. This happens before the permission and busy checks below are made.
		if (npcTarget.NpcJobController.CurrentJob is CreatureJobInteract && ((CreatureJobInteract)npcTarget.NpcJobController.CurrentJob).Type == TYPE.MARKETTABLE_TRADER)
		{
			return CreateJobSelectInfoMarketTableYou(creature as Npc, ((CreatureJobInteract)npcTarget.NpcJobController.CurrentJob).BuildComponentInteraction, true);
		}
		if (!npcTarget.NpcInteractController.IsInteractionAllowed(creature.NTIdentity.OwnerID))
		{
			return jobSelectInfo.RetNull();
		}
		if (npcTarget.CreatureCombatController.IsInCombatState)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_COMBATSTATE, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsOnWayToInteraction)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_INTERACTING, JVF.INVALID.UNKNOWN);
		}
		if (AICF.AICF_IsCreatureBusy(npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_BUSY, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_USED(npcTarget.NpcInteractController.GetLockObject()), JVF.INVALID.UNKNOWN);
		}
		// Looks for a melee-range block next to the target, starting from this creature's current
		// block. Null means no reachable spot, which is shown as "no path".
		TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(ownStatusController, statusControllerTarget, ownStatusController.GetTerrainBlockOfStatusController());
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		// A plain talk with no event and IsInteract false, so the job starts by walking to the
		// computed block.
		jobSelectInfo.NTS = CreateNTS(creature, npcTarget, null, terrainBlock, TYPE.TALK, SUB_TYPE.NULL, -1, false, false, false, -1);
		
		return jobSelectInfo.RetValidWithMsg(jobText);
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// Creates and returns a job info for "NPC -> RSPartner"
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoRelationShipPartner(Creature creature, StatusController statusControllerTarget)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfoRSPartner);
		if (!(statusControllerTarget is NpcStatusController))
		{
			return jobSelectInfo.RetNull();
		}
		string jobText = LanguageManager.GetEntryAndReplaceValues("colonist_job_interact_releationship_partner", statusControllerTarget.GetName());
		CreatureStatusController ownStatusController = Creature.TryGetStatusControllerOfCreature(creature);
		Npc npc = creature as Npc;
		Npc npcTarget = statusControllerTarget.ReferencedObject as Npc;
		if (npc == null || npcTarget == null)
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.IsInteractionBlocked() || npcTarget.IsInteractionBlocked())
		{
			return jobSelectInfo.RetNull();
		}
		// These checks hide the option entirely. The checks further down show it greyed out with a
		// reason instead.
		if (!AIRelationShipManager.IsReleationShipPartnerAllowed(npc, npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (!AIRelationShipManager.IsReleationShipPartnerPlayerCommandInRequestRange(npc, npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.NpcRelationShipController.NpcRelationShipPartnerController.IsInLoveReleationShip())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_RS_PARTNER_THIS, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcRelationShipController.NpcRelationShipPartnerController.IsInLoveReleationShip())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_RS_PARTNER_OTHER(npcTarget), JVF.INVALID.UNKNOWN);
		}
		// Either NPC still in a break-up period shows the option with that NPC's remaining time.
		if (AIRelationShipManager.IsNpcInBreakUp(npc))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetNpcInBreakUpTime(npc)), JVF.INVALID.UNKNOWN);
		}
		if (AIRelationShipManager.IsNpcInBreakUp(npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetNpcInBreakUpTime(npcTarget)), JVF.INVALID.UNKNOWN);
		}
		if (!AIRelationShipManager.IsReleationShipPartnerPlayerCommandValid(npc, npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetReleationShipPartnerPlayerCommandTime(npc, npcTarget)), JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.CreatureCombatController.IsInCombatState)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_COMBATSTATE, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsOnWayToInteraction)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_INTERACTING, JVF.INVALID.UNKNOWN);
		}
		if (AICF.AICF_IsCreatureBusy(npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_BUSY, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_USED(npcTarget.NpcInteractController.GetLockObject()), JVF.INVALID.UNKNOWN);
		}
		TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(ownStatusController, statusControllerTarget, ownStatusController.GetTerrainBlockOfStatusController());
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		jobSelectInfo.NTS = CreateNTS(creature, npcTarget, null, terrainBlock, TYPE.RELATIONSHIP, SUB_TYPE.RS_PARTNER, -1, false, false, false, -1);

		// The success chance is appended to the menu text after the NTS has been built.
		jobText += JobSelectInfo.MSG_CHANCE_PERCENT_1D(AIRelationShipManager.GetRelationShipPartnerChance(npc, npcTarget));
		return jobSelectInfo.RetValidWithMsg(jobText);
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// Creates and returns a job info for "NPC -> RSMarriage"
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoRelationShipMarriage(Creature creature, StatusController statusControllerTarget)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfoRSMarriage);
		if (!(statusControllerTarget is NpcStatusController))
		{
			return jobSelectInfo.RetNull();
		}
		string jobText = LanguageManager.GetEntryAndReplaceValues("colonist_job_interact_releationship_marriage", statusControllerTarget.GetName());
		CreatureStatusController ownStatusController = Creature.TryGetStatusControllerOfCreature(creature);
		Npc npc = creature as Npc;
		Npc npcTarget = statusControllerTarget.ReferencedObject as Npc;
		if (npc == null || npcTarget == null)
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.IsInteractionBlocked() || npcTarget.IsInteractionBlocked())
		{
			return jobSelectInfo.RetNull();
		}
		// Marriage is only offered to current love partners who are not already married and whose
		// marriage is allowed and in range. Otherwise the option is hidden.
		if (!npc.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.NpcRelationShipController.NpcRelationShipPartnerController.IsMarried())
		{
			return jobSelectInfo.RetNull();
		}
		if (!npc.NpcRelationShipController.NpcRelationShipPartnerController.IsMarriageAfterPartnerAllowed())
		{
			return jobSelectInfo.RetNull();
		}
		if (!AIRelationShipManager.IsReleationShipMarriageAllowed(npc, npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (!AIRelationShipManager.IsReleationShipMarriagePlayerCommandInRequestRange(npc, npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (AIRelationShipManager.IsNpcInBreakUp(npc))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetNpcInBreakUpTime(npc)), JVF.INVALID.UNKNOWN); 
		}
		if (AIRelationShipManager.IsNpcInBreakUp(npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetNpcInBreakUpTime(npcTarget)), JVF.INVALID.UNKNOWN); 
		}
		if (!AIRelationShipManager.IsReleationShipMarriagePlayerCommandValid(npc, npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetReleationShipMarriagePlayerCommandTime(npc, npcTarget)), JVF.INVALID.UNKNOWN); 
		}
		if (npcTarget.CreatureCombatController.IsInCombatState)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_COMBATSTATE, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsOnWayToInteraction)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_INTERACTING, JVF.INVALID.UNKNOWN);
		}
		if (AICF.AICF_IsCreatureBusy(npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_BUSY, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_USED(npcTarget.NpcInteractController.GetLockObject()), JVF.INVALID.UNKNOWN);
		}
		TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(ownStatusController, statusControllerTarget, ownStatusController.GetTerrainBlockOfStatusController());
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		jobSelectInfo.NTS = CreateNTS(creature, npcTarget, null, terrainBlock, TYPE.RELATIONSHIP, SUB_TYPE.RS_MARRIAGE, -1, false, false, false, -1);

		jobText += JobSelectInfo.MSG_CHANCE_PERCENT_1D(AIRelationShipManager.GetRelationShipMarriageChance(npc, npcTarget));
		return jobSelectInfo.RetValidWithMsg(jobText);
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// Creates and returns a job info for "NPC -> RSBreakUp"
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoRelationShipBreakUp(Creature creature, StatusController statusControllerTarget)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfoRSBreakUp);
		if (!(statusControllerTarget is NpcStatusController))
		{
			return jobSelectInfo.RetNull();
		}
		string jobText = LanguageManager.GetEntryAndReplaceValues("colonist_job_interact_releationship_breakup", statusControllerTarget.GetName());
		CreatureStatusController ownStatusController = Creature.TryGetStatusControllerOfCreature(creature);
		Npc npc = creature as Npc;
		Npc npcTarget = statusControllerTarget.ReferencedObject as Npc;
		if (npc == null || npcTarget == null)
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.IsInteractionBlocked() || npcTarget.IsInteractionBlocked())
		{
			return jobSelectInfo.RetNull();
		}
		// Break-up is only offered against the current love partner; the remaining checks follow
		// the partner flow.
		if (!npc.NpcRelationShipController.NpcRelationShipPartnerController.IsNpcLoveRelationPartner(npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (!AIRelationShipManager.IsReleationShipBreakUpPlayerCommandInRequestRange(npc, npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (!AIRelationShipManager.IsReleationShipBreakUpAllowed(npc, npcTarget))
		{
			return jobSelectInfo.RetNull();
		}
		if (AIRelationShipManager.IsNpcInBreakUp(npc))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetNpcInBreakUpTime(npc)), JVF.INVALID.UNKNOWN);
		}
		if (AIRelationShipManager.IsNpcInBreakUp(npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetNpcInBreakUpTime(npcTarget)), JVF.INVALID.UNKNOWN);
		}
		if (!AIRelationShipManager.IsReleationShipBreakUpPlayerCommandValid(npc, npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_TIMER(AIRelationShipManager.GetReleationShipBreakUpPlayerCommandTime(npc, npcTarget)), JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.CreatureCombatController.IsInCombatState)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_COMBATSTATE, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsOnWayToInteraction)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_INTERACTING, JVF.INVALID.UNKNOWN);
		}
		if (AICF.AICF_IsCreatureBusy(npcTarget))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_BUSY, JVF.INVALID.UNKNOWN);
		}
		if (npcTarget.NpcInteractController.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_USED(npcTarget.NpcInteractController.GetLockObject()), JVF.INVALID.UNKNOWN);
		}
		TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(ownStatusController, statusControllerTarget, ownStatusController.GetTerrainBlockOfStatusController());
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		jobSelectInfo.NTS = CreateNTS(creature, npcTarget, null, terrainBlock, TYPE.RELATIONSHIP, SUB_TYPE.RS_BREAKUP, -1, false, false, false, -1);

		jobText += JobSelectInfo.MSG_CHANCE_PERCENT_1D(AIRelationShipManager.GetRelationShipBreakUpChance(npc, npcTarget));
		return jobSelectInfo.RetValidWithMsg(jobText);
	}

	/// <summary>
	/// --- CALLED BY CLIENTS ONLY ---
	/// Creates and returns a job info for "NPC -> Interact -> Trader"
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoMarketTableTrader(Creature creature, BuildComponent buildComponent, int aiPlayerTargetID)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfoTrader);

		BuildComponentInteraction buildComponentInteraction = buildComponent as BuildComponentInteraction;
		// Only market tables owned by the given AI player and not locked offer the trader job;
		// anything else is hidden.
		if (buildComponentInteraction == null || buildComponentInteraction.TableType != BuildComponentInteraction.TABLETYPE.MARKET_TABLE)
		{
			return jobSelectInfo.RetNull();
		}
		if (buildComponentInteraction.NTIdentity.OwnerID != aiPlayerTargetID)
		{
			return jobSelectInfo.RetNull();
		}
		if (buildComponent.IsLocked())
		{
			return jobSelectInfo.RetNull();
		}
		// The table chooses the standing block and writes the facing into endRotation. The -1 only
		// stands until that call overwrites it.
		float endRotation = -1;
		TerrainBlock terrainBlock = buildComponentInteraction.GetValidTerrainBlockForNpcJobActionMarketTableTrader(Creature.TryGetMoveControllerOfCreature(creature), out endRotation);
		// A table block this creature cannot path to hides the option.
		bool valid = TerrainPathManager.IsTerrainPathValidOnly(Creature.TryGetMoveControllerOfCreature(creature), terrainBlock);
		if (!valid)
		{
			return jobSelectInfo.RetNull();
		}
		// No partner and no event; the job starts walking to the trader position.
		jobSelectInfo.NTS = CreateNTS(creature, null, buildComponent, terrainBlock, TYPE.MARKETTABLE_TRADER, SUB_TYPE.NULL, -1, false, false, false, endRotation);
		return jobSelectInfo.RetValid();
	}

	public static JobSelectInfo CreateJobSelectInfoMarketTableYou(Npc npc, BuildComponent buildComponent, bool isSearchFromTrader = false)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfoTrader);

		BuildComponentInteraction buildComponentInteraction = buildComponent as BuildComponentInteraction;
		if (buildComponentInteraction == null || buildComponentInteraction.TableType != BuildComponentInteraction.TABLETYPE.MARKET_TABLE)
		{
			return jobSelectInfo.RetNull();
		}
		// If the table has no trader with an AI controller, the message depends on the caller.
		// Reached from CreateJobSelectInfo on a trading NPC (isSearchFromTrader true), it reports
		// the trader as still on its way to the table; otherwise it reports that there is no
		// partner.
		if (buildComponentInteraction.NpcTrader == null || buildComponentInteraction.NpcTrader.AIController == null)
		{	
			if (isSearchFromTrader)
			{
				return jobSelectInfo.RetInvalidWithMsg(LanguageManager.GetEntry("colonist_job_interact_talk_invalid") + JobSelectInfo.MSG_ONWAYTO_MARKETTABLE, JVF.INVALID.UNKNOWN);
			}
			else
			{
				return jobSelectInfo.RetInvalidWithMsg(LanguageManager.GetEntry("colonist_job_interact_talk_invalid") + JobSelectInfo.MSG_NO_INTERACTPARTNER, JVF.INVALID.UNKNOWN);
			}
		}
		string jobText = LanguageManager.GetEntryAndReplaceValues("colonist_job_interact_talk", buildComponentInteraction.NpcTrader.CreatureControlInfo.FirstName);
		if (buildComponentInteraction.NpcTrader.CreatureCombatController.IsInCombatState)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_COMBATSTATE, JVF.INVALID.UNKNOWN);
		}
		if (buildComponentInteraction.NpcTrader.NpcInteractController.IsOnWayToInteraction)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_INTERACTING, JVF.INVALID.UNKNOWN);
		}
		if (buildComponentInteraction.NpcTrader.NpcInteractController.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_USED(buildComponentInteraction.NpcTrader.NpcInteractController.GetLockObject()), JVF.INVALID.UNKNOWN);
		}
		// The customer slot is already held by someone else, so the holder is named in the
		// message.
		if (buildComponentInteraction.TProgressLockInteractionYou.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_USED(buildComponentInteraction.TProgressLockInteractionYou.GetReferencedObject()), JVF.INVALID.UNKNOWN);
		}
		int aiPlayerID = buildComponentInteraction.NpcTrader.AIController.GetAIPlayerIDTarget();
		int aiPlayerIDFromDialog = AIDF.GetRightDialogInteractionID(npc, buildComponentInteraction.NpcTrader);
		// The same AI-target versus dialog-ID comparison that CheckValidServer repeats every
		// update once the job runs.
		if (aiPlayerID != aiPlayerIDFromDialog)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobText + JobSelectInfo.MSG_BC_DEAVTIVATED_BY_NT_PLAYER, JVF.INVALID.UNKNOWN);
		}
		float endRotation = -1;
		TerrainBlock terrainBlock = buildComponentInteraction.GetValidTerrainBlockForNpcJobActionMarketTableYou(Creature.TryGetMoveControllerOfCreature(npc), out endRotation);
		bool valid = TerrainPathManager.IsTerrainPathValidOnly(Creature.TryGetMoveControllerOfCreature(npc), terrainBlock);
		if (!valid)
		{
			return jobSelectInfo.RetNull();
		}
		// The partner is the table's current trader, so ReInit locks that NPC.
		jobSelectInfo.NTS = CreateNTS(npc, buildComponentInteraction.NpcTrader, buildComponent, terrainBlock, TYPE.MARKETTABLE_YOU, SUB_TYPE.NULL, -1, false, false, false, endRotation);
		return jobSelectInfo.RetValidWithMsg(jobText);
	}


	//#########################################################
	//#
	//# --- Create NTS ---
	//#
	//#########################################################
	/// <summary>
	/// Creates and returns a new NTS_CreatureJobInteractInit.
	/// </summary>
	public static NTS_CreatureJobInteractInit CreateNTS(Creature creature, Creature creatureTarget, BuildComponent buildComponentInteraction, TerrainBlock terrainBlockTarget, TYPE type, SUB_TYPE subType, int eventID, bool isInteract, bool isInteractor, bool isBackToTable, float endRotation)
	{
		// ConvertFrom packs this creature's identity, the path target and the end rotation. Both
		// enums are narrowed to bytes, and the target and table are stored as network IDs.
		// IsForced keeps its default.
		NTS_CreatureJobInteractInit nts = new NTS_CreatureJobInteractInit();
		nts.NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockTarget, endRotation);
		nts.Type = (byte)type;
		nts.SubType = (byte)subType;
		nts.NTIdentityIDObjectInteract = NTIdentityManager.GetIDOfObject(creatureTarget);
		nts.NTIdentityIDBuildComponentInteract = NTIdentityManager.GetIDOfObject(buildComponentInteraction);
		nts.IsInteract = isInteract;
		nts.IsInteractor = isInteractor;
		nts.EventID = eventID;
		nts.IsBackToTable = isBackToTable;
		return nts;
	}

	/// <summary>
	/// Creates and returns a new forced NTS_CreatureJobInteractInit.
	/// </summary>
	public static NTS_CreatureJobInteractInit CreateNTSForced(Creature creature, Creature creatureTarget, BuildComponent buildComponentInteraction, TerrainBlock terrainBlockTarget, TYPE type, SUB_TYPE subType, int eventID, bool isInteract, bool isInteractor, bool isBackToTable, float endRotation)
	{
		// Identical to CreateNTS except that IsForced is set, so both builders must be changed
		// together when NTS fields are added.
		NTS_CreatureJobInteractInit nts = new NTS_CreatureJobInteractInit();
		nts.NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockTarget, endRotation);
		nts.Type = (byte)type;
		nts.SubType = (byte)subType;
		nts.NTIdentityIDObjectInteract = NTIdentityManager.GetIDOfObject(creatureTarget);
		nts.NTIdentityIDBuildComponentInteract = NTIdentityManager.GetIDOfObject(buildComponentInteraction);
		nts.IsInteract = isInteract;
		nts.IsInteractor = isInteractor;
		nts.EventID = eventID;
		nts.IsBackToTable = isBackToTable;
		nts.IsForced = true;
		return nts;
	}

	/// <summary>
	/// Saves this job.
	/// </summary>
	public SaveCreatureJobInteract Save()
	{
		// References are stored as network IDs for Load to re-resolve. Locks and the NPC's
		// interaction flags are not stored, so Load re-takes the locks itself.
		SaveCreatureJobInteract save = new SaveCreatureJobInteract()
		{
			ProgressState = this.ProgressState,
			Type = this.Type,
			SubType = this.SubType,
			InteractObject = NTIdentityManager.GetIDOfObject(NpcInteract),
			SaveCombatHuntController = this.CombatHuntController.Save(),
			EventID = this.EventID,
			IsInteractor = this.IsInteractor,
			BuildComponentInteractionID = NTIdentityManager.GetIDOfObject(this.BuildComponentInteraction),
		};
		return save;
	}
}
