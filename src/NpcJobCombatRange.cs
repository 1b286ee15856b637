/*
 * Runs a creature's ranged-attack job as a state machine that is stepped on both server and
 * client, with changes carried between them as network messages. Static selectors check a shooter
 * and a target, then build an init message. The server rechecks and rebuilds that message in
 * CheckNTSValidServer, and CreateFromNTS turns it into a live job through ReInit. Each tick
 * UpdateJobServer moves the job from walking to attacking, then to searching for a new target,
 * then to finished. Hunting types repath through CombatHuntController and send path updates.
 * Aiming and target changes go through shared methods, so the local peer and remote peers apply
 * the same values. Save and Load carry the state across sessions.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcJobCombatRange : CreatureJob
{
	/// <summary>
	/// These three JobInfo entries share the same job type and differ only in icon. In this file,
	/// NpcJobInfoHunt labels the hunt and breakdown selectors, and NpcJobInfo labels ReInit and the
	/// combat selectors.
	/// </summary>
	public static JobInfo NpcJobInfoHunt = new JobInfo {TypeJob = typeof(NpcJobCombatRange),NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.HUNTER};
	public static JobInfo NpcJobInfo = new JobInfo {TypeJob = typeof(NpcJobCombatRange),NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.ATTACK_RANGE};
	public static JobInfo NpcJobInfoBurn = new JobInfo {TypeJob = typeof(NpcJobCombatRange),NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.ATTACK_BURN};

	/// <summary>
	/// UpdateJobServer tests these states one after another in a single call. A change made by one
	/// block is therefore acted on by a later block in the same tick: for example ATTACK can move
	/// to SEARCH_NEW_TARGET, then to FINISHED, and the job can end, all within one update.
	/// </summary>
	public enum PROGESSSTATE
	{
		GOINGTO_TERRAINBLOCK,
		ATTACK,
		SEARCH_NEW_TARGET,
		WAIT_FOR_NEW_JOB,
		FINISHED,
	}

	/// <summary>
	/// COMBAT and EXECUTE shoot from the chosen block. HUNT, BREAKDOWN and HUNT_DIRECT follow the
	/// target through CombatHuntController and repath when needed. Selectors pick EXECUTE when the
	/// target is immobilized. The value travels as a byte in the init and target-update messages,
	/// so the order of the members must match on every peer.
	/// </summary>
	public enum TYPE
	{
		COMBAT,
		HUNT,
		EXECUTE,
		BREAKDOWN,
        HUNT_DIRECT,
	}

	/// <summary>
	/// ReInit and NTTargetUpdate copy this target into the creature's combat controller, and
	/// FinishJob clears it there. Save reads its identity, so a saved job needs a live target.
	/// </summary>
	public StatusController StatusControllerTarget;
	public NpcJobCombatRange.TYPE Type;
	public NpcJobCombatRange.PROGESSSTATE ProgressState;

	/// <summary>
	/// CombatHuntController decides when the hunting position must be worked out again.
	/// CombatTargetController supplies IsTargetValid to that decision, so the server updates the
	/// target controller first in each attack tick.
	/// </summary>
	public CombatHuntController CombatHuntController = new CombatHuntController();
	public CombatTargetController CombatTargetController = new CombatTargetController();
	/// <summary>
	/// Grace timer for losing sight of a COMBAT or EXECUTE target. It is reset to its minimum
	/// whenever the target is in range and visible, and it only makes the check fail once it has
	/// run out.
	/// </summary>
	private NTTimerCoolDown ntTimerCDVis = new NTTimerCoolDown (450);

    public NpcJobCombatRange ()
	{
	}

    /// <summary>
    /// Called only from CreateFromNTS, on whichever peer receives the init message. The base job
    /// and path are set up first, then the type and target are resolved from the message. After
    /// that, either aiming starts (COMBAT, EXECUTE) or hunting mode starts (the three hunting
    /// types), because the two groups start shooting at different moments.
    /// </summary>
    protected void ReInit(Creature creature, NTS_NpcJobCombatRangeInit nts)
    {
		// The job info passed here is always NpcJobInfo, whatever Type the message carries.
		base.ReInit (creature, NpcJobInfo);
        InitNTSAndPath(nts.NTS_NpcJobNpcInit);
        this.Type = (NpcJobCombatRange.TYPE)nts.Type;
        StatusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID (nts.NTIdentityIDTarget);

        if (CurrentNpc != null) {
            this.CurrentNpc.CreatureCombatController.StatusControllerTarget = this.StatusControllerTarget;
        } else if (CurrentAnimal != null) {
            this.CurrentAnimal.CreatureCombatController.StatusControllerTarget = this.StatusControllerTarget;
        }

			if (this.Type == NpcJobCombatRange.TYPE.COMBAT ||this.Type == NpcJobCombatRange.TYPE.EXECUTE ) {
                if (CurrentNpc != null)
                {
                    // When the message's seed is zero, the seed is derived from the init
                    // timestamp. Every peer that receives the same NTTimeInit therefore gets the
                    // same seed, and aiming randomness stays in step without sending an extra
                    // value.
                    this.CurrentNpc.NpcItemUseController.SetAimingAtTimeStamp(true, nts.NTS_NpcJobNpcInit.NTTimeInit, nts.RandomSeed != 0 ? nts.RandomSeed : TRandom.MapULongToInt(nts.NTS_NpcJobNpcInit.NTTimeInit));
                } else if(CurrentAnimal != null)
                {
                    this.CurrentAnimal.AnimalRangeAttackController.SetAimingAtTimeStamp(true, nts.NTS_NpcJobNpcInit.NTTimeInit, nts.RandomSeed != 0 ? nts.RandomSeed : TRandom.MapULongToInt(nts.NTS_NpcJobNpcInit.NTTimeInit));
                }
            }
			else if (this.Type == NpcJobCombatRange.TYPE.HUNT || this.Type == NpcJobCombatRange.TYPE.BREAKDOWN || this.Type == NpcJobCombatRange.TYPE.HUNT_DIRECT) {
				// Hunting types do not aim yet. Aiming begins on arrival through
				// SetAimingFromToAttackChangeServer. The second flag is true only for HUNT_DIRECT.
				this.CombatHuntController.ReInit (StatusControllerTarget);
                if (CurrentNpc != null)
                {
                    this.CurrentNpc.CreatureCombatController.SetHuntingStateAction (true, Type == NpcJobCombatRange.TYPE.HUNT_DIRECT);
                } else if(CurrentAnimal!= null)
                {
                    CurrentAnimal.CreatureCombatController.SetHuntingStateAction(true, Type == NpcJobCombatRange.TYPE.HUNT_DIRECT);
                }
            }
		// Only the server sends away other creatures whose path ends on this creature's block,
		// since TryGetCreatureAway issues network job commands.
		if (NTSettings.IsServer ())
			TryGetCreatureAway (CurrentCreature);
    }

	/// <summary>
	/// Finds the block this creature stands on. It then checks every Npc and Animal whose current
	/// job's navigator has that block as its last path target. For each match it first tries
	/// AIAT.TrySearchRangeJobGoAwayServer, and only if that fails does it send a go-away job. A
	/// creature with no current block stops the search at once. Every return path yields false.
	/// </summary>
	public static bool TryGetCreatureAway(Creature creature)
	{
		TerrainBlock terrainBlockCreature = Creature.TryGetMoveControllerOfCreature (creature).GetCurrentTerrainBlock ();
		if (terrainBlockCreature == null)
			return false;
        foreach (Npc npc in NpcManager.Npcs)
        {
                CreatureJobController creatureJobController = npc.NpcJobController;
                if (creatureJobController.CurrentJob != null && creatureJobController.CurrentJob.TerrainPathNavigator != null)
                {
                // Jobs without a recorded last path target can never match the block and are
                // skipped.
                if (creatureJobController.CurrentJob.TerrainPathNavigator.LastTerrainBlockTargetAIPath == null)
                    continue;
				if (creatureJobController.CurrentJob.TerrainPathNavigator.LastTerrainBlockTargetAIPath == terrainBlockCreature)
				{
						if (AIAT.TrySearchRangeJobGoAwayServer (npc))
							continue;
						TryCreateJobGoAwayBlock (npc);
				}
                }
        }
		foreach (Animal animal in NpcManager.Animals)
		{
                CreatureJobController creatureJobController = animal.AnimalJobController;
                if (creatureJobController.CurrentJob != null && creatureJobController.CurrentJob.TerrainPathNavigator != null)
                {
                if (creatureJobController.CurrentJob.TerrainPathNavigator.LastTerrainBlockTargetAIPath == null)
                    continue;
				if (creatureJobController.CurrentJob.TerrainPathNavigator.LastTerrainBlockTargetAIPath == terrainBlockCreature)
				{
						if (AIAT.TrySearchRangeJobGoAwayServer (animal))
							continue;
						TryCreateJobGoAwayBlock (animal);
				}
                }
		}
		return false;
	}
	
	/// <summary>
	/// Asks AIPathManager for another reachable block, starting from the creature's current block
	/// and using its path layer. A creature in combat gets CLEAR_AREA and a creature out of combat
	/// gets MOVE_HERE. The job is sent through the network manager instead of being applied here,
	/// so it passes the normal server checks.
	/// </summary>
	static void TryCreateJobGoAwayBlock(Creature creature)
	{
		CreatureCombatController creatureCombatController = Creature.TryGetCombatControllerOfCreature (creature);
		MoveController moveController = Creature.TryGetMoveControllerOfCreature (creature);
		
		TerrainBlock terrainBlockTarget = null;
		AIPathManager.SearchNewTargetTerrainPath (moveController.GetCurrentTerrainBlock(), ref terrainBlockTarget, moveController.TPNL, 5);
		
		// No result, or a result equal to the current block, would leave the creature where it is,
		// so nothing is sent.
		if (terrainBlockTarget == null || terrainBlockTarget == moveController.GetCurrentTerrainBlock())
		{
			Debug.Log ("Cannot send Creature away");
			return;
		}

		JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfo(creature, terrainBlockTarget, creatureCombatController.IsInCombatState ?  CreatureJobGoToTerrainBlock.COMMAND_TYPE.CLEAR_AREA :CreatureJobGoToTerrainBlock.COMMAND_TYPE.MOVE_HERE, 0,CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING);
		if (!jobSelectInfo.IsInvalid ())
		{
			MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock ((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
			return;
		}
		Debug.Log (jobSelectInfo.GetJVFInvalid ().ToString());
		Debug.Log ("Cannot send Creature away, because no free terrainblock to go to was found");
	}

	/// <summary>
	/// Restores only the job's own fields and the hunt controller. It does not set the combat
	/// controller target, aiming or hunting state the way ReInit does.
	/// </summary>
	public void Load(SaveNpcJobCombatRange save)
	{
		this.ProgressState = save.ProgressState;
		this.StatusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID (save.NTIdentiyTarget);
		this.Type = save.Type;
		this.CombatHuntController.Load (save.SaveCombatHuntController);
	}

    /// <summary>
    /// Returns null for a job already marked client-invalid, because the target may be gone and
    /// GetName would have nothing to read. HUNT uses the hunt wording. COMBAT, EXECUTE, BREAKDOWN
    /// and HUNT_DIRECT share the ranged-combat wording, with the target's name filled in.
    /// </summary>
    public override string GetDescriptionFromJob()
    {
		if (this.IsClientInvalid) {
			return null;
		}
		if (this.Type == NpcJobCombatRange.TYPE.COMBAT ||this.Type == NpcJobCombatRange.TYPE.EXECUTE || this.Type == NpcJobCombatRange.TYPE.BREAKDOWN) {
			return LanguageManager.ReplaceValuesJob (LanguageManager.GetEntry ("colonist_doing_combatrange00"), new string[]{StatusControllerTarget.GetName ()});
		}
		else if (this.Type == NpcJobCombatRange.TYPE.HUNT ) {
			return LanguageManager.ReplaceValuesJob (LanguageManager.GetEntry ("colonist_doing_hunt00"), new string[]{StatusControllerTarget.GetName ()});
        }
        else if (this.Type == NpcJobCombatRange.TYPE.HUNT_DIRECT)
        {
            return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_combatrange00"), new string[] { StatusControllerTarget.GetName() });
        }
        return base.GetDescriptionFromJob();
    }

	/// <summary>
	/// Turns the shooter animation flag at index 0 on or off for animals. It does nothing for Npcs.
	/// </summary>
	void TrySetAnimalAnimationState(bool value) {
		if (this.CurrentAnimal != null) {
			this.CurrentAnimal.AnimalAnimationContoller.SetBoolShooter (0, value);
		}
	}

	/// <summary>
	/// Server tick. The base update runs first. A pending attack check may hand the creature over
	/// to a build-component attack job, in which case this job stops here. Running out of ammo
	/// finishes the job before any state is handled. After that the state blocks run in order and
	/// can chain within one tick.
	/// </summary>
	public override void UpdateJobServer()
	{
		base.UpdateJobServer();

		CreatureCombatController creatureCombatController = CurrentCreature.LinkedCreatureCombatController;
		if (creatureCombatController.IsCheckAttack)
		{
			bool isSetMeleeJob = AICF.AICF_TrySearchAttackJobRangeAttackBuildComponentServer (CurrentCreature, StatusControllerTarget);
			if (isSetMeleeJob)
				return;
		}
		if (CombatManager.CheckAmmoEmpty (CurrentNpc))
		{
			NpcJobManager.FinishJobServer (CurrentCreature, JobBase.JOB_FINISHREASON_AMMO_EMPTY);
			return;
		}
		if (ProgressState == NpcJobCombatRange.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			// IS_INVALID leaves everything as it is for this tick. On IS_READY, hunting types
			// broadcast the start of aiming, which also sets ATTACK. All types then set ATTACK and
			// start the animal shooter animation.
			JobBase.STATUS_PROGRESSSTATE status = UpdateNpcJobGoingToTerrainBlock();
			if (status == JobBase.STATUS_PROGRESSSTATE.IS_INVALID) 
			{
				return;
			}
			if (status == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				if (Type == NpcJobCombatRange.TYPE.HUNT || Type == NpcJobCombatRange.TYPE.BREAKDOWN || Type == NpcJobCombatRange.TYPE.HUNT_DIRECT)
					SetAimingFromToAttackChangeServer ();
				ProgressState = NpcJobCombatRange.PROGESSSTATE.ATTACK;
				TrySetAnimalAnimationState (true);
            }
			// Hunting types check their position even while walking. A target that has moved can
			// trigger a new path, and NTSPathUpdateAction puts the state back to
			// GOINGTO_TERRAINBLOCK.
			if (Type == NpcJobCombatRange.TYPE.HUNT || Type == NpcJobCombatRange.TYPE.BREAKDOWN|| Type == NpcJobCombatRange.TYPE.HUNT_DIRECT)
				UpdateHuntingControllerServer ();
		}
		if (ProgressState == NpcJobCombatRange.PROGESSSTATE.ATTACK)
		{
			// A destroyed target skips all attack logic and goes straight to the search for a new
			// target.
			if (!StatusController.IsSCDestroyed (this.StatusControllerTarget)) {
				// An animal consumes its shot-fired flag once per shot. If a follow-up melee area
				// attack is found, the state is set to FINISHED and the method returns before the
				// finishing block, so FinishJobServer is not called in this call.
				if (CurrentAnimal != null && CurrentAnimal.AnimalRangeAttackController.IsShotFired) {
					CurrentAnimal.AnimalRangeAttackController.IsShotFired = false;
					if (AICF.AICF_TrySearchMeleeAOEFromRangeAttackServer (CurrentAnimal)) {
						ProgressState = NpcJobCombatRange.PROGESSSTATE.FINISHED;
						return;
					}
				}
					
				// Aim and facing are refreshed on every attack tick, before any check that might
				// end the attack.
				CaluclateAttack ();

				// Hunting types end when the target jumps. BREAKDOWN and HUNT_DIRECT also end when
				// the target is dead, blocked or immobilized. The flag stops the dead-target
				// branch from running a second time for those types, so only HUNT reaches the
				// carcass handling.
				if (Type == NpcJobCombatRange.TYPE.HUNT || Type == NpcJobCombatRange.TYPE.BREAKDOWN|| Type == NpcJobCombatRange.TYPE.HUNT_DIRECT) {
					UpdateCombatTargetControllerServer ();
					UpdateHuntingControllerServer ();
					if (StatusControllerTarget.IsInJump ()) {
						ProgressState = NpcJobCombatRange.PROGESSSTATE.FINISHED;
					} else {
						bool isFinishedBreakDownOrHuntDirect = false;
						if( Type == NpcJobCombatRange.TYPE.BREAKDOWN || Type == NpcJobCombatRange.TYPE.HUNT_DIRECT)
						{
							if (StatusControllerTarget.IsDead () || StatusControllerTarget.IsBlockedAll () || StatusControllerTarget.IsImmobilized ()) {
								ProgressState = NpcJobCombatRange.PROGESSSTATE.FINISHED;
								isFinishedBreakDownOrHuntDirect = true;
							}
						}
						if (!isFinishedBreakDownOrHuntDirect && StatusControllerTarget.IsDead ()) {
							if (Type == NpcJobCombatRange.TYPE.HUNT) {
								// After a successful HUNT, the container that now holds the dead
								// animal is passed to the Npc's job recommendations as an item to
								// carry to a zone.
								ItemContainer storedIn = Creature.TryGetMoveControllerOfCreature (StatusControllerTarget.ReferencedObject as Creature).MoveControllerAsItemInfo.LinkedItemContainer;
								CurrentNpc.NpcJobController.CreartureJobRecommendationController.AddReJobTransportItemToZone (storedIn);
							}
							ProgressState = NpcJobCombatRange.PROGESSSTATE.FINISHED;
						}
					}
				} else {
					// COMBAT and EXECUTE give up the current target when the grace timer runs out,
					// or when the target is dead, blocked or jumping. They also give it up when it
					// is immobilized, unless the type is EXECUTE, since an execute target is
					// immobilized by definition.
					bool isTargetAlreadyValid = CheckTargetAlreadyValidServer ();
					if (!isTargetAlreadyValid || StatusControllerTarget.IsDead () || StatusControllerTarget.IsBlockedAll () || StatusControllerTarget.IsInJump () || (Type != NpcJobCombatRange.TYPE.EXECUTE && StatusControllerTarget.IsImmobilized ())) {
						ProgressState = NpcJobCombatRange.PROGESSSTATE.SEARCH_NEW_TARGET;
					}
				}
			} else {
				ProgressState = NpcJobCombatRange.PROGESSSTATE.SEARCH_NEW_TARGET;
			}	
		}

		// If the search finds nothing, the job finishes in this same tick. If it finds a target,
		// the state stays SEARCH_NEW_TARGET here, so the search runs again next tick unless
		// something else, such as NTTargetUpdate, sets ATTACK.
		if (ProgressState == NpcJobCombatRange.PROGESSSTATE.SEARCH_NEW_TARGET)
		{
			bool isTarget = AIAT.TrySearchNewTargetRangeDirectServer (CurrentCreature);
			if (!isTarget) 
			{
				ProgressState = NpcJobCombatRange.PROGESSSTATE.FINISHED;
			}
		}

		if (ProgressState == NpcJobCombatRange.PROGESSSTATE.WAIT_FOR_NEW_JOB)
		{
			
		}

		// Every path that reaches FINISHED and does not return early ends the job here with the
		// normal finish reason.
		if (ProgressState == NpcJobCombatRange.PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer (CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// The client only mirrors walking and aiming. Losing the target, hunting repaths and finishing
	/// are decided by the server and arrive as messages. A destroyed target marks the job invalid
	/// and stops all client updates.
	/// </summary>
	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.CheckClientInvalid ())
			return;
		
		if (this.ProgressState == NpcJobCombatRange.PROGESSSTATE.GOINGTO_TERRAINBLOCK) {
			JobBase.STATUS_PROGRESSSTATE status = UpdateNpcJobGoingToTerrainBlock ();
			if (status == JobBase.STATUS_PROGRESSSTATE.IS_INVALID) {
				return;
			}
			// On the client, arrival switches the animation and the state without sending aiming.
			// The server's aiming message later sets ATTACK as well.
			if (status == JobBase.STATUS_PROGRESSSTATE.IS_READY) {
				TrySetAnimalAnimationState (true);
				this.ProgressState = NpcJobCombatRange.PROGESSSTATE.ATTACK;
			}
		}
		if (this.ProgressState == NpcJobCombatRange.PROGESSSTATE.ATTACK) {
			CaluclateAttack ();
		}
		if (this.ProgressState == NpcJobCombatRange.PROGESSSTATE.FINISHED) {
		}
	}

    /// <summary>
    /// Once the job is marked invalid it stays so and returns true early. A destroyed target sets
    /// the flag, and the base check then reports the final result.
    /// </summary>
    protected override bool CheckClientInvalid()
    {
		if (IsClientInvalid)
			return true;
		if (StatusController.IsSCDestroyed(StatusControllerTarget))
        {
			base.SetIsClientInvalid();
        }
        return base.CheckClientInvalid();
    }

    /// <summary>
    /// The base finish runs first, then this job undoes what ReInit started. It stops aiming with a
    /// zero timestamp and seed, clears the combat controller's target and turns hunting mode off
    /// for hunting types. For animals it also clears the shooter animation.
    /// </summary>
    public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
    {
        base.FinishJob(npcJobFinishReason, nextJob);
        if (this.CurrentNpc != null)
        {
            CurrentNpc.NpcItemUseController.SetAimingAtTimeStamp(false, 0, 0);
            this.CurrentNpc.CreatureCombatController.StatusControllerTarget = null;
            if (Type == NpcJobCombatRange.TYPE.HUNT || Type == NpcJobCombatRange.TYPE.BREAKDOWN || Type == NpcJobCombatRange.TYPE.HUNT_DIRECT)
            {
                if (CurrentNpc != null)
                {
                    CurrentNpc.CreatureCombatController.SetHuntingStateAction(false, false);
                }
            }
        } else if(CurrentAnimal != null)
        {
			TrySetAnimalAnimationState(false);
            CurrentAnimal.AnimalRangeAttackController.SetAimingAtTimeStamp(false, 0, 0);
            CurrentAnimal.CreatureCombatController.StatusControllerTarget = null;
            if (Type == NpcJobCombatRange.TYPE.HUNT || Type == NpcJobCombatRange.TYPE.BREAKDOWN || Type == NpcJobCombatRange.TYPE.HUNT_DIRECT)
            {
                if (CurrentAnimal != null)
                {
                    CurrentAnimal.CreatureCombatController.SetHuntingStateAction(false, false);
                }
            }
        }
    }

    /// <summary>
    /// For an Npc, the weapon angle is computed from the weapon holder's position and forward
    /// direction to the target's aim point, and the head pitch is turned toward that point. For
    /// either kind, the navigator's end rotation is set to face the target. For example, a target
    /// 10 units along +x at the same height gives the direction (1,0,0), which LookRotation turns
    /// into euler angles (0,90,0).
    /// </summary>
    private void CaluclateAttack()
    {
    	if (CurrentNpc != null)
		{
			CurrentNpc.NpcItemUseController.EquipmentBaseWeapon.CalculateAngleToTarget (CurrentNpc.NpcItemUseController.ItemHolderWeapon.Transform.position, StatusControllerTarget.GetAimMiddlePosition(), CurrentNpc.NpcItemUseController.ItemHolderWeapon.Transform.forward);
			CurrentNpc.NpcAnimationController.CalculateHeadAngleXToTarget (CurrentNpc.NpcStatusController.GetAimMiddlePosition(), StatusControllerTarget.GetAimMiddlePosition());
			this.TerrainPathNavigator.SetEndRotation (Quaternion.LookRotation ((StatusControllerTarget.transform.position - CurrentNpc.transform.position).normalized, Vector3.up).eulerAngles);
		}
		else if (CurrentAnimal != null)
		{
			CurrentAnimal.AnimalAnimationContoller.CalculateHeadAngleXToTarget (CurrentAnimal.AnimalStatusController.GetAimMiddlePosition(), StatusControllerTarget.GetAimMiddlePosition());
			this.TerrainPathNavigator.SetEndRotation (Quaternion.LookRotation ((StatusControllerTarget.transform.position - CurrentAnimal.transform.position).normalized, Vector3.up).eulerAngles);
		}
    }
    
    /// <summary>
    /// Range and sight are tested with a raycast up to the creature's final max range, ignoring the
    /// creature's own listed colliders. A hit resets the grace timer and returns true. A miss
    /// advances the timer and keeps returning true until the timer reports its maximum, so a short
    /// break in line of sight does not drop the target.
    /// </summary>
    private bool CheckTargetAlreadyValidServer()
    {
		CreatureStatusController creatureStatusController = CurrentCreature.LinkedCreatureStatusController;
		CreatureCombatController creatureCombatController = CurrentCreature.LinkedCreatureCombatController;
		bool isInRange = CombatManager.CheckInRangeAndVisibleRayCastAll ((StatusController)creatureStatusController, StatusControllerTarget, CombatManager.GetFinalMaxRange (CurrentCreature, creatureCombatController.CombatInfoRangeFinal.RangeMax), CurrentCreature.NTIdentity.OwnerID, creatureCombatController.CombatViewController.CollidersdIgnoreRayCast);
        if (isInRange)
        {
            ntTimerCDVis.SetMin();
            return true;
        } else
        {
            ntTimerCDVis.Update();
            if (ntTimerCDVis.CheckWithMaxSet())
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The aiming message carries the server's current game time and a new network seed. It is
    /// applied locally first and then sent, so the server and clients start aiming from the same
    /// timestamp and seed.
    /// </summary>
    private void SetAimingFromToAttackChangeServer()
    {
        NTS_NpcJobCombatRangeAimingUpdate nts = new NTS_NpcJobCombatRangeAimingUpdate ()
        {
            NTIdentityCreature = CurrentCreature.NTIdentity.ID,
            TimeStamp = NTTimeManager.NTTimeGame,
            IsAiming = true,
            RandomSeed = TRandom.GetRandomSeedNetwork(),
        };
        NTAimingUpdate(nts);
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatRangeAimingUpdateServer(nts);
    }

    /// <summary>
    /// Client entry point for the server's aiming message. It runs the same code as the server's
    /// local call.
    /// </summary>
    public void NTAimingUpdateClient(NTS_NpcJobCombatRangeAimingUpdate nts)
    {
       NTAimingUpdate(nts);
    }

    /// <summary>
    /// Besides setting aiming on the Npc item controller or the animal range controller, this
    /// forces ATTACK. A client whose own walk has not yet reported ready still switches to
    /// attacking.
    /// </summary>
    private void NTAimingUpdate(NTS_NpcJobCombatRangeAimingUpdate nts)
    {
        if (CurrentNpc != null)
        {
            this.CurrentNpc.NpcItemUseController.SetAimingAtTimeStamp(nts.IsAiming, nts.TimeStamp, nts.RandomSeed);
        }
        else if (CurrentAnimal != null)
        {
            this.CurrentAnimal.AnimalRangeAttackController.SetAimingAtTimeStamp(nts.IsAiming, nts.TimeStamp, nts.RandomSeed);
        }
        this.ProgressState = NpcJobCombatRange.PROGESSSTATE.ATTACK;
    }
    
    /// <summary>
    /// Feeds the target controller with the creature's final max range. Its IsTargetValid is then
    /// read by UpdateHuntingControllerServer in the same tick.
    /// </summary>
    private void UpdateCombatTargetControllerServer()
    {
		CreatureStatusController creatureStatusController = CurrentCreature.LinkedCreatureStatusController;
		CreatureCombatController creatureCombatController = CurrentCreature.LinkedCreatureCombatController;
		this.CombatTargetController.Update (creatureStatusController, StatusControllerTarget, CombatManager.GetFinalMaxRange (CurrentCreature, creatureCombatController.CombatInfoRangeFinal.RangeMax));
    }

    /// <summary>
    /// The hunt controller compares the last path target with the target's position, within the
    /// hunting range, and reports whether a new position is needed. If so, a block is computed from
    /// the hunting range and max range, and the hunt controller is reset to the target. The new
    /// path is then sent, or the job finishes with a no-path reason when no block is found.
    /// </summary>
    private void UpdateHuntingControllerServer()
    {
		CreatureStatusController creatureStatusController = CurrentCreature.LinkedCreatureStatusController;
		CreatureCombatController creatureCombatController = CurrentCreature.LinkedCreatureCombatController;
		bool needsCalculate = this.CombatHuntController.UpdateRange (this.TerrainPathNavigator.GetLastTerrainBlockTarget (), StatusControllerTarget, CombatManager.GetFinalMaxRange(CurrentCreature,creatureCombatController.CombatInfoRangeFinal.RangeHunting), this.CombatTargetController.IsTargetValid);
		if (needsCalculate)
		{
			TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionRange (CurrentCreature, StatusControllerTarget, CombatManager.GetFinalMaxRange(CurrentCreature,creatureCombatController.CombatInfoRangeFinal.RangeHunting), CombatManager.GetFinalMaxRange(CurrentCreature,creatureCombatController.CombatInfoRangeFinal.RangeMax));
			this.CombatHuntController.ReInit (StatusControllerTarget);
			if (terrainBlock != null) {
				SendPathUpdateServer(terrainBlock);
			} else {
				NpcJobManager.FinishJobServer (CurrentCreature, JobBase.JOB_FINISHREASON_NOPATH);
			}
		}
    }
    
    /// <summary>
    /// The path message is built with end rotation -1, the same default the selectors use. It is
    /// applied locally, then sent to clients.
    /// </summary>
    private void SendPathUpdateServer(TerrainBlock terrainBlockTarget)
    {
        NTS_NpcJobCombatRangePathUpdate nts;
        nts = new NTS_NpcJobCombatRangePathUpdate();
        nts.NTS_CreatureJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(CurrentCreature, terrainBlockTarget, -1f);
        NTSPathUpdateAction(nts);
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatRangePathUpdateServer(nts);
    }

    /// <summary>
    /// Shared by the server and received path updates. It rebuilds the path, clears the reached
    /// flags so the walk is tracked again, and returns to walking. It also stops aiming, using a
    /// seed derived from the path's init time so every peer computes the same value.
    /// </summary>
    public void NTSPathUpdateAction(NTS_NpcJobCombatRangePathUpdate nts)
    {
        ReInitPath(nts.NTS_CreatureJobNpcInit);
		ResetReachedTerrainPathTargets ();
        this.ProgressState = NpcJobCombatRange.PROGESSSTATE.GOINGTO_TERRAINBLOCK;
		CurrentNpc.NpcItemUseController.SetAimingAtTimeStamp(false, nts.NTS_CreatureJobNpcInit.NTTimeInit, TRandom.MapULongToInt(nts.NTS_CreatureJobNpcInit.NTTimeInit));
    }

    /// <summary>
    /// Clears the creature's current job first, passing on the finish reason recorded in the
    /// message. It then builds and initialises the new job before installing it, so ReInit runs
    /// while no job is installed.
    /// </summary>
    public static NpcJobCombatRange CreateFromNTS(NTS_NpcJobCombatRangeInit nts)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(creature);
        creatureJobController.SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobCombatRange npcJobCombatRange = new NpcJobCombatRange ();
        npcJobCombatRange.ReInit (creature, nts);
        creatureJobController.SetNewNpcJob(npcJobCombatRange, null);
        return npcJobCombatRange;
    }

    /// <summary>
    /// Switches the target of a running job without rebuilding its path. It restarts aiming with
    /// the message's timestamp and seed, updates the type from the message and forces ATTACK, so a
    /// job that was searching resumes shooting.
    /// </summary>
    public void NTTargetUpdate(NTS_NpcJobCombatRangeTargetUpdate nts)
    {
        this.StatusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID (nts.NTIdentityTarget);
        if (this.CurrentNpc != null) {
            this.CurrentNpc.CreatureCombatController.StatusControllerTarget = this.StatusControllerTarget;
            this.CurrentNpc.NpcItemUseController.SetAimingAtTimeStamp(true, nts.TimeStamp, nts.RandomSeed);
        } else if (CurrentAnimal != null)
        {
            this.CurrentAnimal.CreatureCombatController.StatusControllerTarget = this.StatusControllerTarget;
            this.CurrentAnimal.AnimalRangeAttackController.SetAimingAtTimeStamp(true, nts.TimeStamp, nts.RandomSeed);
        }
        this.Type = (NpcJobCombatRange.TYPE)nts.Type;
        
        this.ProgressState = NpcJobCombatRange.PROGESSSTATE.ATTACK;
    }

    /// <summary>
    /// Checks a target update from the given owner. The creature must pass the general checks, the
    /// target must exist and the creature's current job must be this job type. On success the
    /// sender's timestamp is replaced with the server's game time through the ref parameter.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobCombatRangeTargetUpdate nts, ref JVF.INVALID invalid, int ownerID)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityCreature);
        
        StatusController statusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID(nts.NTIdentityTarget);
        if (!JVF.CheckCreatureGeneralValid(creature, ownerID, nts.GetType(), ref invalid))
            return false;
        if (StatusController.IsSCDestroyed (statusControllerTarget))
        {
            invalid = JVF.INVALID.STATUSCONTROLLER_NULL;
            return false;
        }

		CreatureJob creatureJob = Creature.TryGetCreatureJobController (creature).CurrentJob as CreatureJob;
		if (!(creatureJob is NpcJobCombatRange))
		{
			invalid = JVF.INVALID.WRONG_JOB;
			return false;
		}

        nts.TimeStamp = NTTimeManager.NTTimeGame;
        return true;
    }

    /// <summary>
    /// Returns true only when the creature exists, is in combat state and already runs this job
    /// type. CreateNTSTargetUpdate then turns the same init message into a target update.
    /// </summary>
    public static bool IsNTSTargetUpdate(NTS_NpcJobCombatRangeInit nts)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		if (creature != null)
        {
			if (Creature.TryGetCombatControllerOfCreature (creature).IsInCombatState)
			{
				CreatureJob creatureJob = Creature.TryGetCreatureJobController (creature).CurrentJob as CreatureJob;
	            if ((creatureJob is NpcJobCombatRange))
	                return true;
	        }
		}
        return false;
    }

    /// <summary>
    /// Copies the creature, target and type from the init message and adds a fresh game-time
    /// timestamp and network seed, so the update can be applied without a new path.
    /// </summary>
    public static NTS_NpcJobCombatRangeTargetUpdate CreateNTSTargetUpdate(NTS_NpcJobCombatRangeInit nts)
    {
		NTS_NpcJobCombatRangeTargetUpdate returnNTS = new NTS_NpcJobCombatRangeTargetUpdate();
        returnNTS.TimeStamp = NTTimeManager.NTTimeGame;
		returnNTS.NTIdentityCreature = nts.NTS_NpcJobNpcInit.NTIdentityID;
        returnNTS.NTIdentityTarget = nts.NTIdentityIDTarget;
        returnNTS.RandomSeed = TRandom.GetRandomSeedNetwork();
        returnNTS.Type = nts.Type;
        return returnNTS;
    }

    /// <summary>
    /// Checks an init message from the given owner, then rebuilds it from the server's own view.
    /// The general check gets a flag that is true for hunting types. Range and line of sight are
    /// required only for COMBAT and EXECUTE: for example, a HUNT target out of range passes, while
    /// a COMBAT target out of range fails with NOT_IN_RANGE.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobCombatRangeInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        StatusController statusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID(nts.NTIdentityIDTarget);
        if (!JVF.CheckCreatureGeneralValid(creature, ownerID, nts.GetType(), ref invalid, nts.Type == (int)NpcJobCombatRange.TYPE.HUNT || nts.Type == (int)NpcJobCombatRange.TYPE.BREAKDOWN || nts.Type == (int)NpcJobCombatRange.TYPE.HUNT_DIRECT))
            return false;
        if (!JVF.CheckStatusControllerValid(creature, statusControllerTarget, ref invalid))
            return false;
        if (CombatManager.CheckAmmoEmpty(creature))
        {
            invalid = JVF.INVALID.NO_AMMO;
            return false;
        }

        CreatureCombatController creatureCombatController = Creature.TryGetCombatControllerOfCreature (creature);
        CreatureStatusController creatureStatusController = Creature.TryGetStatusControllerOfCreature (creature);
		MoveController moveController = Creature.TryGetMoveControllerOfCreature (creature);

        if (!creatureCombatController.IsRangeAttack()) {
            invalid = JVF.INVALID.NO_RANGE_WEAPON_EQUIPED;
            return false;
        }

			if (!CombatManager.IsStatusControllerInRange (creatureStatusController, statusControllerTarget, CombatManager.GetFinalMaxRange (creature, creatureCombatController.CombatInfoRangeFinal.RangeMax)) && nts.Type != (int)NpcJobCombatRange.TYPE.HUNT && nts.Type != (int)NpcJobCombatRange.TYPE.BREAKDOWN && nts.Type != (int)NpcJobCombatRange.TYPE.HUNT_DIRECT) {
            invalid = JVF.INVALID.NOT_IN_RANGE;
            return false;
        }

			float visibleRange;
			if (!CombatManager.IsStatusControllerVisibleRayCastAll (creatureStatusController, statusControllerTarget, out visibleRange, creature.NTIdentity.OwnerID, creatureCombatController.CombatViewController.CollidersdIgnoreRayCast) && nts.Type != (int)NpcJobCombatRange.TYPE.HUNT && nts.Type != (int)NpcJobCombatRange.TYPE.BREAKDOWN&& nts.Type != (int)NpcJobCombatRange.TYPE.HUNT_DIRECT) {
            invalid = JVF.INVALID.NOT_VISIBLE;
            return false;
        }
		if (!JVF.CheckNTSPathNavigatorInitValid (nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, moveController.TPNL, ref invalid))
			return false;
        
		// The rebuilt message keeps the requested target block, type and end rotation but replaces
		// the seed with a new network seed, so a selector's zero seed never reaches ReInit by this
		// path.
		nts = CreateNTS(creature, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit), statusControllerTarget, (NpcJobCombatRange.TYPE)nts.Type, TRandom.GetRandomSeedNetwork(), nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
        return true;
    }

    /// <summary>
    /// Builds a BREAKDOWN job that walks to a hunting position near the target. It returns a null
    /// result, with no message, for a missing Npc, no ranged weapon, a target that is itself, gone,
    /// dead, blocked or jumping, a target already held, empty ammo, or no reachable position. The
    /// seed is zero, for the server to fill in.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoBreakDown(Npc npc, StatusController statusControllerTarget)
    {
        JobSelectInfo returnJob = new JobSelectInfo(NpcJobCombatRange.NpcJobInfoHunt);
        if (npc == null)
            return returnJob.RetNull();
        if (!npc.CreatureCombatController.IsRangeAttack())
            return returnJob.RetNull();
        if (npc.NpcStatusController == statusControllerTarget || StatusController.IsSCDestroyed(statusControllerTarget) || statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsInJump())
            return returnJob.RetNull();
        if (npc.CreatureCombatController.StatusControllerTarget == statusControllerTarget)
            return returnJob.RetNull();
        if (CombatManager.CheckAmmoEmpty (npc))
            return returnJob.RetNull();

        TerrainBlock tb = CombatManager.CaluclateRangeHuntingPositionRange(npc, statusControllerTarget, CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeHunting), CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax));
        if (tb == null)
            return returnJob.RetNull();

        returnJob.NTS = CreateNTS(npc, tb, statusControllerTarget, NpcJobCombatRange.TYPE.BREAKDOWN, 0);
        return returnJob.RetValid();
    }

    /// <summary>
    /// Goes through the owner's hunt-marked animals in the order TerrainJobManager sorts them from
    /// the Npc's current block. It returns the first job that is both valid and not null, or a null
    /// result if none qualifies.
    /// </summary>
    public static JobSelectInfo SearchJobHunt(Npc npc)
    {
        List<TerrainJobHuntAnimal> sortedTerrainJobsHuntAnimal = TerrainJobManager.GetSortedTerrainJobsHuntAnimalList(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);
        foreach (TerrainJobHuntAnimal terrainJobHuntAnimal in sortedTerrainJobsHuntAnimal)
        {
            var jSI = CreateJobSelectInfoHunt(npc, terrainJobHuntAnimal.Animal.AnimalStatusController);
            if (jSI.IsValid && !jSI.IsNull)
                return jSI;
        }
        return JobSelectInfo.Null();
    }

    /// <summary>
    /// Only animals can be hunted through this selector. Basic failures return a silent null.
    /// Failures a player should see are returned invalid, with the hunt command text plus a reason:
    /// already hunting this target, no hunt mark, a mark owned by another owner, no ammo, or no
    /// path.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoHunt(Npc npc, StatusController statusControllerTarget)
    {
        JobSelectInfo returnJob = new JobSelectInfo(NpcJobInfoHunt);
        if (!(statusControllerTarget.ReferencedObject is Animal))
            return returnJob.RetNull();

        if (!npc.CreatureCombatController.IsRangeAttack() || npc.NpcStatusController == statusControllerTarget || StatusController.IsSCDestroyed(statusControllerTarget) || statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsInJump())
            return returnJob.RetNull();

        string nameTarget = statusControllerTarget.GetName();
        string msgBase = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_hunt_command"), new string[] { nameTarget });
        Animal animal = (Animal)statusControllerTarget.ReferencedObject;
        TerrainJobHuntAnimal terrainJobHuntAnimal = TerrainJobManager.CheckIfTerrainJobsHuntAnimalAlreadyExists(animal);
        if (npc.CreatureCombatController.StatusControllerTarget == statusControllerTarget)
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_ALREADY_ACTIVE, JVF.INVALID.UNKNOWN);
        if (terrainJobHuntAnimal == null)
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_NOMARK, JVF.INVALID.UNKNOWN);
        if (terrainJobHuntAnimal.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
        if (CombatManager.CheckAmmoEmpty(npc))
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_NOAMMO, JVF.INVALID.UNKNOWN);
        
        TerrainBlock tb = CombatManager.CaluclateRangeHuntingPositionRange(npc, statusControllerTarget, CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeHunting), CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax));
        if (tb == null)
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);

        returnJob.NTS = CreateNTS(npc, tb, statusControllerTarget, NpcJobCombatRange.TYPE.HUNT, 0);
        return returnJob.RetValidWithMsg(msgBase);
    }

    /// <summary>
    /// Works like CreateJobSelectInfoHunt but needs neither an animal nor a hunt mark, and produces
    /// HUNT_DIRECT.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoHuntInstant(Npc npc, StatusController statusControllerTarget)
    {
        JobSelectInfo returnJob = new JobSelectInfo(NpcJobInfoHunt);
        if (!npc.CreatureCombatController.IsRangeAttack() || npc.NpcStatusController == statusControllerTarget || StatusController.IsSCDestroyed(statusControllerTarget) || statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsInJump())
            return returnJob.RetNull();

        string nameTarget = statusControllerTarget.GetName();
        string msgBase = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_hunt_command"), new string[] { nameTarget });

        if (npc.CreatureCombatController.StatusControllerTarget == statusControllerTarget)
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_ALREADY_ACTIVE, JVF.INVALID.UNKNOWN);
        if (CombatManager.CheckAmmoEmpty(npc))
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_NOAMMO, JVF.INVALID.UNKNOWN);

        TerrainBlock tb = CombatManager.CaluclateRangeHuntingPositionRange(npc, statusControllerTarget, CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeHunting), CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax));
        if (tb == null)
            return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);

        returnJob.NTS = CreateNTS(npc, tb, statusControllerTarget, NpcJobCombatRange.TYPE.HUNT_DIRECT, 0);
        return returnJob.RetValidWithMsg(msgBase);
    }

	/// <summary>
	/// Sends Npcs and Animals to their own AI selectors. Any other creature kind gets a null
	/// result.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoAI(Creature creature, TerrainBlock terrainBlockTargetMine, StatusController statusControllerTarget, float endRotation = -1f)
	{
		if (creature is Npc)
			return CreateJobSelectInfoNpcAI ((Npc)creature, terrainBlockTargetMine, statusControllerTarget, endRotation);
		else if (creature is Animal)
			return CreateJobSelectInfoAnimalAI ((Animal)creature, terrainBlockTargetMine, statusControllerTarget, endRotation);
		return JobSelectInfo.Null ();
	}

	/// <summary>
	/// Builds a COMBAT or EXECUTE job for an animal in combat. It needs a ranged attack and a live,
	/// mobile target that is not itself, is not a tree, and is both in range and visible from the
	/// chosen block. There are no messages, because the AI is the only caller.
	/// </summary>
	static JobSelectInfo CreateJobSelectInfoAnimalAI (Animal animal, TerrainBlock terrainBlockTargetMine, StatusController statusControllerTarget, float endRotation = -1f)
	{
		JobSelectInfo returnJob = new JobSelectInfo(NpcJobInfo);
		if (!animal.CreatureCombatController.IsRangeAttack())
			return returnJob.RetNull();
		if (StatusController.IsSCDestroyed(statusControllerTarget))
			return returnJob.RetNull();

		if (!animal.CreatureCombatController.IsInCombatState)
			return returnJob.RetNull();

		bool isBuildComponent = statusControllerTarget is BuildComponentStatusController;
			
		if (statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsInJump() || statusControllerTarget.IsImmobilized()|| animal.AnimalStatusController == statusControllerTarget)
			return returnJob.RetNull();

		// With a target block given, range and sight are tested from the top middle of that block,
		// raised by the creature's own aim height, so the shot is judged from where the creature
		// will stand. Without a block, the creature's current aim point is used.
		Vector3 aimPositionCreature = terrainBlockTargetMine != null ? TF.GetTerrainBlockGlobalTopMiddlePosition (terrainBlockTargetMine) + new Vector3 (0f, animal.AnimalStatusController.GetLocalYOffset (), 0f) : animal.AnimalStatusController.GetAimMiddlePosition ();
		bool isTreeOrRock = statusControllerTarget is TerrainTreeStatusController;
		bool isInRange = CombatManager.IsStatusControllerInRange (aimPositionCreature, statusControllerTarget, CombatManager.GetFinalMaxRange (animal, animal.CreatureCombatController.CombatInfoRangeFinal.RangeMax));
		float visibleRange;
		bool isVisible = CombatManager.IsStatusControllerVisibleRayCastAll (aimPositionCreature, statusControllerTarget, out visibleRange, animal.NTIdentity.OwnerID, animal.CreatureCombatController.CombatViewController.CollidersdIgnoreRayCast);
		float range = isInRange ? visibleRange : CombatManager.GetFinalMaxRange(animal, animal.CreatureCombatController.CombatInfoRangeFinal.RangeMax);

		TerrainBlock terrainBlock = terrainBlockTargetMine == null ? animal.AnimalMoveController.GetCurrentTerrainBlock () : terrainBlockTargetMine;
		if (terrainBlock == null || isTreeOrRock || !isInRange || !isVisible)
			return returnJob.RetNull();
		// The path is checked only when the job moves the creature. Shooting from the current
		// block needs no path.
		if (terrainBlockTargetMine != null)
		{
			bool isValidPath = TerrainPathManager.IsTerrainPathValidOnly (animal.AnimalMoveController, terrainBlock);
			if (!isValidPath)
				return  returnJob.RetNull();
		}

		NpcJobCombatRange.TYPE type = statusControllerTarget.IsImmobilized () ? NpcJobCombatRange.TYPE.EXECUTE : NpcJobCombatRange.TYPE.COMBAT;
		returnJob.NTS = CreateNTS(animal, terrainBlock, statusControllerTarget, type, 0, endRotation);
		return returnJob.RetValid();
	}

	/// <summary>
	/// Npc version of the AI selector. Besides the animal checks, it also accepts Npcs in direct
	/// hunting state, checks that a build-component target may be attacked, and refuses pacifists
	/// and empty ammo. It also refuses targets whose owner is not hostile, unless they are test
	/// targets or animals.
	/// </summary>
	static JobSelectInfo CreateJobSelectInfoNpcAI (Npc npc, TerrainBlock terrainBlockTargetMine, StatusController statusControllerTarget, float endRotation = -1f)
	{
		JobSelectInfo returnJob = new JobSelectInfo(NpcJobInfo);
		if (!npc.CreatureCombatController.IsRangeAttack())
			return returnJob.RetNull();
		if (StatusController.IsSCDestroyed(statusControllerTarget))
			return returnJob.RetNull();

		if (!npc.CreatureCombatController.IsInCombatState)
        {
            if(!npc.CreatureCombatController.IsInHuntingDirectState)
			    return returnJob.RetNull();
        }

		bool isBuildComponent = statusControllerTarget is BuildComponentStatusController;
		if (isBuildComponent)
		{
			CreatureCombatController creatureCombatController = npc.CreatureCombatController;
			BuildComponent buildComponent = ((BuildComponentStatusController)statusControllerTarget).BuildComponent;
			if (!CombatManager.CheckAttackBuildComponentValid (buildComponent, creatureCombatController, npc.NTIdentity.OwnerID))
				return returnJob.RetNull();
		}

		if (statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsInJump() || statusControllerTarget.IsImmobilized()|| npc.NpcStatusController == statusControllerTarget)
			return returnJob.RetNull();

		if (NpcTraitManager.CheckTraitPacifist (npc))
			return returnJob.RetNull ();

		// Hostility is judged between owner IDs. Test targets and animals are allowed whatever
		// their owner.
		if (!AIPlayerManager.IsOwnerConnectionHostile (npc.NTIdentity.OwnerID, statusControllerTarget.GetNTIdentity ().OwnerID) && !(statusControllerTarget.ReferencedObject is BuildComponentTestTarget) && !(statusControllerTarget.ReferencedObject is Animal))
			return returnJob.RetNull ();

		Vector3 aimPositionCreature = terrainBlockTargetMine != null ? TF.GetTerrainBlockGlobalTopMiddlePosition (terrainBlockTargetMine) + new Vector3 (0f, npc.NpcStatusController.GetLocalYOffset (), 0f) : npc.NpcStatusController.GetAimMiddlePosition ();
		bool isTreeOrRock = statusControllerTarget is TerrainTreeStatusController;
		bool ammoEmpty = CombatManager.CheckAmmoEmpty (npc);
		bool isInRange = CombatManager.IsStatusControllerInRange (aimPositionCreature, statusControllerTarget, CombatManager.GetFinalMaxRange (npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax));
		float visibleRange;
		bool isVisible = CombatManager.IsStatusControllerVisibleRayCastAll (aimPositionCreature, statusControllerTarget, out visibleRange, npc.NTIdentity.OwnerID, npc.CreatureCombatController.CombatViewController.CollidersdIgnoreRayCast);
		float range = isInRange ? visibleRange : CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax);

		TerrainBlock terrainBlock = terrainBlockTargetMine == null ? npc.NpcMoveController.GetCurrentTerrainBlock () : terrainBlockTargetMine;
		if (terrainBlock == null || isTreeOrRock || ammoEmpty || !isInRange || !isVisible)
			return returnJob.RetNull();
		if (terrainBlockTargetMine != null)
		{
			bool isValidPath = TerrainPathManager.IsTerrainPathValidOnly (npc.NpcMoveController, terrainBlock);
			if (!isValidPath)
				return  returnJob.RetNull();
		}
		
		NpcJobCombatRange.TYPE type = statusControllerTarget.IsImmobilized () ? NpcJobCombatRange.TYPE.EXECUTE : NpcJobCombatRange.TYPE.COMBAT;
		returnJob.NTS = CreateNTS(npc, terrainBlock, statusControllerTarget, type, 0, endRotation);
		return returnJob.RetValid();
	}
		
	/// <summary>
	/// Selector for a player's direct command. Trees and rocks are refused silently at the start.
	/// Every later failure returns an invalid result with the shoot or execute wording, and the
	/// range visualiser is redrawn to show why the command failed.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfo(Npc npc, StatusController statusControllerTarget, float endRotation = -1f)
	{
		JobSelectInfo returnJob = new JobSelectInfo(NpcJobInfo);
		if (!npc.CreatureCombatController.IsRangeAttack())
			return returnJob.RetNull();
		if (StatusController.IsSCDestroyed(statusControllerTarget))
			return returnJob.RetNull();
		
		if (!npc.CreatureCombatController.IsInCombatState)
			return returnJob.RetNull();
		
		if (statusControllerTarget is TerrainTreeStatusController || statusControllerTarget is TerrainRockStatusController)
			return returnJob.RetNull();

		string nameTarget = statusControllerTarget.GetName(); 
		string msgBase = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatrange_shoot_command"), new string[] { nameTarget });
		if (statusControllerTarget.IsImmobilized())
			msgBase = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatrange_execute_command"), new string[] { nameTarget });
		
		bool isBuildComponent = statusControllerTarget is BuildComponentStatusController;
		if (isBuildComponent)
		{
			CreatureCombatController creatureCombatController = npc.CreatureCombatController;
			BuildComponent buildComponent = ((BuildComponentStatusController)statusControllerTarget).BuildComponent;
			if (!CombatManager.CheckAttackBuildComponentValid (buildComponent, creatureCombatController, npc.NTIdentity.OwnerID))
				return returnJob.RetNull();
		}
		
		if (statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsInJump() || npc.NpcStatusController == statusControllerTarget)
			return returnJob.RetNull();
        
		// These checks apply only to creature targets and only while attacking own colonists is
		// not enabled in debug settings. An own colonist in breakdown gets the breakdown wording
		// and no further limit. Other player-owned targets are refused, except own colonists for
		// an Npc with the killer trait.
		if (!DebugSettings.IS_ALLOWED_ATTACK_OWN_COLONISTS && statusControllerTarget is CreatureStatusController)
        {
            bool isPlayer = AIPlayerManager.IsPlayer(statusControllerTarget.GetNTIdentity().OwnerID);
            bool isOwn = npc.NTIdentity.OwnerID == statusControllerTarget.GetNTIdentity().OwnerID;
            if (isOwn && statusControllerTarget.IsInBreakDown())
            {
                msgBase = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatmelee_breakdown_command"), new string[] { nameTarget });
            }
			else if (isPlayer)
            {
                if (isOwn)
                {
                    if (!NpcTraitManager.CheckTraitKiller(npc))
                        return returnJob.RetNull();
                    msgBase += JobSelectInfo.MSG_SET(NpcTraitManager.GetNameKiller());
                } else
                {
                    return returnJob.RetNull();
                }
            }
            // A pacifist is refused with a visible reason, not silently.
            if (NpcTraitManager.CheckTraitPacifist(npc))
                return returnJob.RetInvalidWithMsg(msgBase + JobSelectInfo.MSG_SET(NpcTraitManager.GetNamePacifist()), JVF.INVALID.UNKNOWN);
        }
		bool isTreeOrRock = statusControllerTarget is TerrainTreeStatusController;
		bool ammoEmpty = CombatManager.CheckAmmoEmpty (npc);
		bool isInRange = CombatManager.IsStatusControllerInRange (npc.NpcStatusController, statusControllerTarget, CombatManager.GetFinalMaxRange (npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax));
		float visibleRange;
		bool isVisible = CombatManager.IsStatusControllerVisibleRayCastAll (npc.NpcStatusController, statusControllerTarget, out visibleRange, npc.NTIdentity.OwnerID, npc.CreatureCombatController.CombatViewController.CollidersdIgnoreRayCast);
		// The visualiser is first drawn as a valid shot at the visible range. Each failure branch
		// below redraws it as invalid with the range that explains that failure.
		MainManager.VisualisationManager.VizualizerCombatRange.ReInit (npc.NpcStatusController.GetAimMiddlePosition (), statusControllerTarget.GetAimMiddlePosition (), visibleRange,true);
		// Failure visuals use the visible range when the target is in range and the final max
		// range when it is not.
		float range = isInRange ? visibleRange : CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax);

		TerrainBlock terrainBlock = npc.NpcMoveController.GetCurrentTerrainBlock ();
		if (terrainBlock == null)
			return returnJob.RetInvalidWithMsg (msgBase + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN );

        // This repeats the pacifist refusal for targets that skipped the creature-only block
        // above, such as build components.
        if(NpcTraitManager.CheckTraitPacifist (npc))
			return returnJob.RetInvalidWithMsg (msgBase + JobSelectInfo.MSG_SET(NpcTraitManager.GetNamePacifist()), JVF.INVALID.UNKNOWN);

		if(isTreeOrRock)
		{
			MainManager.VisualisationManager.VizualizerCombatRange.ReInit (npc.NpcStatusController.GetAimMiddlePosition (), statusControllerTarget.GetAimMiddlePosition (), range, false);
			return returnJob.RetInvalidWithMsg (msgBase + JobSelectInfo.MSG_NOT_POSSIBLE, JVF.INVALID.UNKNOWN);
		}
		if (ammoEmpty)
		{
			MainManager.VisualisationManager.VizualizerCombatRange.ReInit (npc.NpcStatusController.GetAimMiddlePosition (), statusControllerTarget.GetAimMiddlePosition (), range, false);
			return returnJob.RetInvalidWithMsg (msgBase + JobSelectInfo.MSG_NOAMMO, JVF.INVALID.UNKNOWN);
		}
		if (!isInRange)
		{
			// Out of range, the line is drawn at the final max range and the message states that
			// same range, so the player sees how far the weapon reaches.
			MainManager.VisualisationManager.VizualizerCombatRange.ReInit (npc.NpcStatusController.GetAimMiddlePosition (), statusControllerTarget.GetAimMiddlePosition (), CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax), false);
			return returnJob.RetInvalidWithMsg (msgBase + JobSelectInfo.MSG_NOT_IN_RANGE(CombatManager.GetFinalMaxRange(npc, npc.CreatureCombatController.CombatInfoRangeFinal.RangeMax), npc), JVF.INVALID.UNKNOWN);
		}
		if (!isVisible)
		{
			MainManager.VisualisationManager.VizualizerCombatRange.ReInit (npc.NpcStatusController.GetAimMiddlePosition (), statusControllerTarget.GetAimMiddlePosition (), visibleRange,false);
			return returnJob.RetInvalidWithMsg (msgBase + JobSelectInfo.MSG_NOT_VISIBLE, JVF.INVALID.UNKNOWN);
		}
		MainManager.VisualisationManager.VizualizerCombatRange.ReInit (npc.NpcStatusController.GetAimMiddlePosition (), statusControllerTarget.GetAimMiddlePosition (), visibleRange,true);

		// The command is given from the Npc's current block, with no move. An immobilized target
		// turns the job into EXECUTE, which then keeps the target even though it cannot move.
		NpcJobCombatRange.TYPE type = statusControllerTarget.IsImmobilized () ? NpcJobCombatRange.TYPE.EXECUTE : NpcJobCombatRange.TYPE.COMBAT;
		returnJob.NTS = CreateNTS(npc, terrainBlock, statusControllerTarget, type, 0, endRotation);
		return returnJob.RetValidWithMsg (msgBase);
	}

    /// <summary>
    /// Packs the path init for the target block and end rotation, along with the target's identity
    /// ID, the type as a byte and the seed. Selectors pass zero as the seed, and
    /// CheckNTSValidServer replaces it.
    /// </summary>
    public static NTS_NpcJobCombatRangeInit CreateNTS(Creature creature, TerrainBlock terrainBlockTarget, StatusController statusControllerTarget, NpcJobCombatRange.TYPE type, int randomSeed, float endRotation = -1f)
    {

		NTS_NpcJobCombatRangeInit nts = new NTS_NpcJobCombatRangeInit();
		nts.NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockTarget, endRotation);
        nts.NTIdentityIDTarget = statusControllerTarget.GetNTIdentity().ID;
        nts.Type = (byte)type;
        nts.RandomSeed = randomSeed;
        return nts;
    }

    public static void LockNTS(NTS_NpcJobCombatRangeInit nts, bool isLock)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
    }
	/// <summary>
	/// Stores the progress state, the target's identity ID, the type and the hunt controller state.
	/// Load reads back the same fields.
	/// </summary>
	public SaveNpcJobCombatRange Save()
	{
		return new SaveNpcJobCombatRange ()
		{
			ProgressState = this.ProgressState,
			NTIdentiyTarget = this.StatusControllerTarget.GetNTIdentity().ID,
			Type = this.Type,
			SaveCombatHuntController = this.CombatHuntController.Save()
		};
	}
}
