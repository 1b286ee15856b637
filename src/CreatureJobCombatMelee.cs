/*
 * Runs one creature's melee attack as a small state machine: walk to a terrain block, attack,
 * optionally look for a new target, then finish. Static factory methods build an
 * NTS_CreatureJobCombatMeleeInit for each situation (hunt, direct hunt, breakdown, AI, player
 * command, forced, area attack). CheckNTSValidServer checks and rebuilds that message, and
 * CreateFromNTS turns it into a live job through ReInit. On the server, UpdateJobServer dispatches
 * on Type and on the runtime class of StatusControllerTarget. UpdateJobClient follows along, kept
 * in step by sync messages that carry a timestamp and a random seed. ProgressState, Type, the
 * target and two timers are shared by every path, persisted by Save and Load, and the combat flags
 * set in ReInit are undone in FinishJob.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance per running job. The instance is built by CreateFromNTS and driven by the job
/// controller's server and client update calls until FinishJob runs.
/// </summary>
public class CreatureJobCombatMelee : CreatureJob
{
	/// <summary>
	/// Configures a new instance from the init message; CreateFromNTS calls it before installing
	/// the job. The AOE_ANGLE branch returns early, so an area attack skips the hunt controller,
	/// the hunting state, attacker registration and the item container link, none of which applies
	/// without a target.
	/// </summary>
	protected void ReInit(Creature creature, NTS_CreatureJobCombatMeleeInit nts)
	{
		// Animals get the animal job info and every other creature gets the default one, so the
		// icon shown depends on the creature's class.
		base.ReInit(creature, this.GetRightJobInfo(creature));
		this.InitNTSAndPath(nts.NTS_NpcJobNpcInit);
		this.Type = (CreatureJobCombatMelee.TYPE)nts.Type;
		this.StatusControllerMain = Creature.TryGetStatusControllerOfCreature(this.CurrentCreature);
		this.StatusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID(nts.NTIdentityIDTarget);
		CreatureCombatController creatureCombatController = Creature.TryGetCombatControllerOfCreature(this.CurrentCreature);
		// The combat controller keeps its own reference to the target; FinishJob sets it back to
		// null.
		creatureCombatController.StatusControllerTarget = this.StatusControllerTarget;
		// An area attack has no target (its target ID is -1), so it starts attacking at once
		// instead of walking.
		if (this.Type == CreatureJobCombatMelee.TYPE.AOE_ANGLE)
		{
			this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.ATTACK;
			// The AOE cooldown is read in seconds and the timer takes whole milliseconds, so 0.75
			// becomes 750; the cast to long drops any fraction below one millisecond.
			this.ntTimerAfterAOE.ReInit((long)(creatureCombatController.CombatInfoMeleeFinal.CoolDownAOE * 1000f));
			creatureCombatController.SetInMeleeCombatStateAction(true);
			// Seeds the melee controller from the init time and random seed in the message.
			// NTSyncMelleController does the same from a sync message.
			creatureCombatController.ReInitCombatMeeleController(nts.NTS_NpcJobNpcInit.NTTimeInit, creatureCombatController.CombatInfoMeleeFinal.WeaponMeleeSpeed, creatureCombatController.CombatInfoMeleeFinal.AnimationOffSet, nts.RandomSeed);
			return;
		}
		// Restarts the hunt controller's tracking for this target; UpdateHuntingControllerServer
		// later asks it when to recompute the chase position.
		this.CombatHuntController.ReInit(this.StatusControllerTarget);
		if (this.Type == CreatureJobCombatMelee.TYPE.HUNT || this.Type == CreatureJobCombatMelee.TYPE.BREAKDOWN || this.Type == CreatureJobCombatMelee.TYPE.HUNT_DIRECT)
		{
			// Only NPCs get the hunting state. The second argument is true only for HUNT_DIRECT.
			if (this.CurrentNpc != null)
			{
				creatureCombatController.SetHuntingStateAction(true, this.Type == CreatureJobCombatMelee.TYPE.HUNT_DIRECT);
			}
		}
		// Without IsInCombat the job keeps its default GOINGTO_TERRAINBLOCK state and walks first.
		// Forced melee sets the flag, so that job starts swinging on the spot.
		if (nts.IsInCombat)
		{
			this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.ATTACK;
			creatureCombatController.SetInMeleeCombatStateAction(true);
			creatureCombatController.ReInitCombatMeeleController(nts.NTS_NpcJobNpcInit.NTTimeInit, creatureCombatController.CombatInfoMeleeFinal.WeaponMeleeSpeed, creatureCombatController.CombatInfoMeleeFinal.AnimationOffSet, nts.RandomSeed);
		}
		// Adds this creature to the target's list of melee attackers; FinishJob removes it with
		// add set to false.
		this.TryMakeMeleeAssignAction(this.StatusControllerMain, this.StatusControllerTarget, true);
		// Warns the owning player only when an NPC of theirs starts an ordinary hunt unarmed and
		// is not already fighting.
		if (this.Type == CreatureJobCombatMelee.TYPE.HUNT && this.CurrentNpc != null && this.CurrentNpc.NTIdentity.IsMainOwner() && !nts.IsInCombat && !this.CurrentNpc.NpcItemUseController.IsAnyWeaponEquiped())
		{
			LogInfo.AddMsgLinkedPosition(LanguageManager.CreateMsg("ui_ingame_logmsg_colonist_hunting_unarmed", new string[]
			{
				this.CurrentNpc.CreatureControlInfo.FirstName
			}, MainManager.Constants.COLOR_LM_YELLOW, MainManager.Constants.COLOR_LM_RED), this.CurrentNpc);
		}
		// Ties a targeted item container to its attacker; FinishJob clears the link again.
		if (this.StatusControllerTarget is ItemContainerStatusController)
		{
			((ItemContainerStatusController)this.StatusControllerTarget).LinkedAttackObject = this.CurrentCreature;
		}
	}

	/// <summary>
	/// Restores a saved job. CurrentCreature must already be set because both status controllers
	/// are looked up through it. A saved target ID of -1 resolves through the same lookup that
	/// ReInit uses. For an animal that was mid-attack on a container, the work icon and progress
	/// panel are redrawn from the restored timer.
	/// </summary>
	public void Load(SaveNpcJobCombatMelee save)
	{
		this.ProgressState = save.ProgressState;
		this.Type = save.Type;
		this.ntTimerAfterAOE.Load(save.ntTimerAfterAOE);
		this.StatusControllerMain = Creature.TryGetStatusControllerOfCreature(this.CurrentCreature);
		this.StatusControllerTarget = StatusController.GetStatusControllerOfNTIdentityID(save.NTIdentiyTarget);
		this.CombatHuntController.Load(save.SaveCombatHuntController);
		this.NTTimerDestroyItemContainer.Load(save.NTTimerDestroyItemContainer);
		if (this.StatusControllerTarget is ItemContainerStatusController)
		{
			((ItemContainerStatusController)this.StatusControllerTarget).LinkedAttackObject = this.CurrentCreature;
			if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK && this.CurrentAnimal != null)
			{
				this.CurrentAnimal.TryReInitWorkIcon(MainManager.NpcJobManager.GetJobTypeInfo(NpcJobInfoAnimal.NpcJobIconType).SpriteValid, MainManager.NpcJobManager.GetJobTypeInfo(NpcJobInfoAnimal.NpcJobIconType).SpriteInvalid);
				this.CurrentAnimal.TryReInitWorkPanelTrue(this.NTTimerDestroyItemContainer.GetValue01());
			}
		}
	}

	/// <summary>
	/// Picks the job info by the creature's runtime class: Animal gets NpcJobInfoAnimal, everything
	/// else NpcJobInfo.
	/// </summary>
	private JobInfo GetRightJobInfo(Creature creature)
	{
		if (creature is Animal)
		{
			return CreatureJobCombatMelee.NpcJobInfoAnimal;
		}
		return CreatureJobCombatMelee.NpcJobInfo;
	}

	/// <summary>
	/// Builds the status text. It returns null once the client copy has been marked invalid, so
	/// callers must handle null. Every case uses the "colonist_doing_combatmelee00" entry with the
	/// target's name, except an area attack in ATTACK, which uses its own entry with no values.
	/// </summary>
	public override string GetDescriptionFromJob()
	{
		if (base.IsClientInvalid)
		{
			return null;
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_combatmelee00"), new string[]
			{
				this.StatusControllerTarget.GetName()
			});
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK)
		{
			if (this.StatusControllerTarget is ItemContainerStatusController)
			{
				// Appends the container-destroy progress as a whole percentage: a timer value of
				// 0.376 becomes 37.6, which the int cast truncates to 37, shown as " (37%)".
				return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_combatmelee00"), new string[]
				{
					this.StatusControllerTarget.GetName()
				}) + " (" + (int)(100f * this.NTTimerDestroyItemContainer.GetValue01()) + "%)";
			}
			if (this.Type == CreatureJobCombatMelee.TYPE.AOE_ANGLE)
			{
				return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_combatmeleeAOE00"), new string[0]);
			}
			return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_combatmelee00"), new string[]
			{
				this.StatusControllerTarget.GetName()
			});
		}
		return LanguageManager.ReplaceValuesJob(LanguageManager.GetEntry("colonist_doing_combatmelee00"), new string[]
		{
			this.StatusControllerTarget.GetName()
		});
	}

	/// <summary>
	/// Updates the target's list of melee attackers. It only acts when both sides are creatures;
	/// buildings, plants, containers and a null target fall out at the type checks.
	/// </summary>
	private void TryMakeMeleeAssignAction(StatusController statusControllerMain, StatusController statusControllerTarget, bool add)
	{
		if (!(statusControllerMain is CreatureStatusController))
		{
			return;
		}
		if (!(statusControllerTarget is CreatureStatusController))
		{
			return;
		}
		if (add)
		{
			Creature.TryGetCombatControllerOfCreature(statusControllerTarget.ReferencedObject).StatusControllersAttackingThisMelee.Add(statusControllerMain);
		}
		else
		{
			Creature.TryGetCombatControllerOfCreature(statusControllerTarget.ReferencedObject).StatusControllersAttackingThisMelee.Remove(statusControllerMain);
		}
	}

	/// <summary>
	/// Area attacks are handled first because they have no target to classify. Otherwise the
	/// target's class picks one of four update paths. A target of any other class, or a null
	/// target, ends the job on the first server update.
	/// </summary>
	public override void UpdateJobServer()
	{
		base.UpdateJobServer();
		if (this.Type == CreatureJobCombatMelee.TYPE.AOE_ANGLE)
		{
			this.UpdateServerAOE();
			return;
		}
		if (this.StatusControllerTarget is CreatureStatusController)
		{
			this.UpdateServerCreatureTarget();
			return;
		}
		if (this.StatusControllerTarget is BuildComponentStatusController)
		{
			this.UpdateServerBuildComponentTarget();
			return;
		}
		if (this.StatusControllerTarget is TerrainPlantStatusController)
		{
			this.UpdateServerTerrainPlantTarget();
			return;
		}
		if (this.StatusControllerTarget is ItemContainerStatusController)
		{
			this.UpdateServerItemContainerTarget();
			return;
		}
		NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
	}

	/// <summary>
	/// The state checks below are sequential ifs, so one call can move through several states; for
	/// example, the step that sets FINISHED also ends the job in that same call.
	/// </summary>
	private void UpdateServerAOE()
	{
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.ATTACK;
		}
		// Attacks until the melee controller has counted MaxAttacksAOECount attacks, then lets
		// ntTimerAfterAOE run out before finishing. With the default of 1, the first updates see a
		// count of 0 and attack; once the count reaches 1, each later update only advances the
		// timer until it reports finished.
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK)
		{
			CreatureCombatController creatureCombatController = Creature.TryGetCombatControllerOfCreature(this.CurrentCreature);
			if (creatureCombatController != null)
			{
				int attacksCount = creatureCombatController.CombatMeeleController.GetAttacksCount();
				if (attacksCount < this.MaxAttacksAOECount)
				{
					this.UpdateCombatMeleeAOE();
				}
				else
				{
					this.ntTimerAfterAOE.Update();
					if (this.ntTimerAfterAOE.IsFinished())
					{
						this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
					}
				}
			}
			else
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
			}
		}
		// An area attack has no target to replace, so a request to search for a new target simply
		// ends the job.
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.SEARCH_NEW_TARGET)
		{
			this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// Runs the melee controller with whatever StatusControllerTarget holds, which is null for an
	/// area attack. Only NPCs pass their equipped weapon item; other creatures pass null.
	/// </summary>
	private void UpdateCombatMeleeAOE()
	{
		CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
		linkedCreatureCombatController.CombatMeeleController.Update(this.CurrentCreature, this.StatusControllerTarget, linkedCreatureCombatController.CombatInfoMeleeFinal, (this.CurrentNpc == null) ? null : this.CurrentNpc.NpcItemUseController.ItemUnitWeapon.Item);
	}

	/// <summary>
	/// Server update for a creature target. While walking, the job may reposition or force the
	/// fight; it checks the target after each step, and ends by searching for a new target or
	/// finishing when the current one is no longer worth attacking.
	/// </summary>
	private void UpdateServerCreatureTarget()
	{
		CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = this.UpdateNpcJobGoingToTerrainBlock();
			// IS_INVALID from the path step stops all further work this update, including the
			// finish check at the bottom.
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			// When the combat controller requests an attack check,
			// AICF_TrySearchRangeFromMeleeAttackServer may take over; a true result ends this
			// update here.
			if (linkedCreatureCombatController.IsCheckAttack && AICF.AICF_TrySearchRangeFromMeleeAttackServer(this.CurrentCreature, this.StatusControllerTarget))
			{
				return;
			}
			this.UpdateHuntingControllerServer();
			try
			{
				// The flag is raised only around this call and lowered on both the normal and the
				// exception path, so an exception thrown inside cannot leave it set for later
				// server code.
				JVF.IS_IGNORE_BREAKDOWN_SERVER = true;
				CombatManager.TryForceMeleeCombat(this.StatusControllerMain, this.StatusControllerTarget, this.TerrainPathNavigator.LastTerrainBlockTargetAIPath, this.Type);
				JVF.IS_IGNORE_BREAKDOWN_SERVER = false;
			}
			catch (Exception exception)
			{
				Debug.LogError(exception);
				JVF.IS_IGNORE_BREAKDOWN_SERVER = false;
			}
			// While still walking, a dead, fully blocked or jumping target is dropped. An
			// immobilized target is dropped too unless the job is EXECUTE or HUNT, the two types
			// meant to reach such a target.
			if (this.StatusControllerTarget.IsDead() || this.StatusControllerTarget.IsBlockedAll() || this.StatusControllerTarget.IsInJump() || (this.Type != CreatureJobCombatMelee.TYPE.EXECUTE && this.Type != CreatureJobCombatMelee.TYPE.HUNT && this.StatusControllerTarget.IsImmobilized()))
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.SEARCH_NEW_TARGET;
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK)
		{
			if (this.StatusControllerTarget != null)
			{
				this.CaluclateAttack();
				this.UpdateCombatMeleeServer();
				// Hunt-like jobs have their own exit rules. A jumping target ends the job instead
				// of starting a new search.
				if (this.Type == CreatureJobCombatMelee.TYPE.HUNT || this.Type == CreatureJobCombatMelee.TYPE.BREAKDOWN || this.Type == CreatureJobCombatMelee.TYPE.HUNT_DIRECT)
				{
					if (this.StatusControllerTarget.IsInJump())
					{
						this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
					}
					else
					{
						// BREAKDOWN and HUNT_DIRECT stop as soon as the target is down in any way.
						// A plain HUNT keeps hitting an immobilized animal until it is dead.
						if ((this.Type == CreatureJobCombatMelee.TYPE.BREAKDOWN || this.Type == CreatureJobCombatMelee.TYPE.HUNT_DIRECT) && (this.StatusControllerTarget.IsDead() || this.StatusControllerTarget.IsBlockedAll() || this.StatusControllerTarget.IsImmobilized()))
						{
							this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
						}
						else if (this.StatusControllerTarget.IsDead())
						{
							// On a HUNT kill, the item container linked to the dead creature's
							// move controller is queued with the NPC's recommendation controller
							// as a transport job, and the hunter then looks for another target.
							ItemContainer linkedItemContainer = Creature.TryGetMoveControllerOfCreature(this.StatusControllerTarget.ReferencedObject).MoveControllerAsItemInfo.LinkedItemContainer;
							if (this.CurrentNpc != null)
							{
								this.CurrentNpc.NpcJobController.CreartureJobRecommendationController.AddReJobTransportItemToZone(linkedItemContainer);
							}
							this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.SEARCH_NEW_TARGET;
						}
					}
				}
				else if (this.StatusControllerTarget.IsDead() || this.StatusControllerTarget.IsBlockedAll() || this.StatusControllerTarget.IsInJump() || (this.Type != CreatureJobCombatMelee.TYPE.EXECUTE && this.StatusControllerTarget.IsImmobilized()))
				{
					this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.SEARCH_NEW_TARGET;
				}
			}
			else
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.SEARCH_NEW_TARGET;
			}
		}
		// NPCs use the NPC search and every other creature the creature search. A false result
		// means no new target was found, and the job finishes.
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.SEARCH_NEW_TARGET)
		{
			bool flag = false;
			if (this.CurrentNpc != null && AIPlayerManager.IsPlayer(this.CurrentNpc.NTIdentity.OwnerID))
			{
				flag = AIAT.TrySearchNewTargetMeleeDirectNpcServer(this.CurrentNpc);
			}
			else if (this.CurrentNpc != null)
			{
				flag = AIAT.TrySearchNewTargetMeleeDirectNpcServer(this.CurrentNpc);
			}
			else
			{
				flag = AIAT.TrySearchNewTargetMeleeDirectServer(this.CurrentCreature);
			}
			if (!flag)
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// Server update for a building target. The attack check here runs before any state handling,
	/// so a true result from it stops the update even during the attack phase.
	/// </summary>
	private void UpdateServerBuildComponentTarget()
	{
		CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
		if (linkedCreatureCombatController.IsCheckAttack && AICF.AICF_TrySearchAttackJobMeleeAttackFromBuildComponentServer(this.CurrentCreature, this.StatusControllerTarget))
		{
			return;
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = this.UpdateNpcJobGoingToTerrainBlock();
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			// On arrival the server switches to ATTACK and creates a fresh seed stamped with the
			// current game time. It applies the sync to itself and broadcasts the same message, so
			// every copy of the melee controller restarts from identical inputs.
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.ATTACK;
				NTS_CreatureJobCombatMeleeControllerSync creatureJobCombatMeleeControllerSync = new NTS_CreatureJobCombatMeleeControllerSync
				{
					NTIdentityIDCreature = this.CurrentCreature.NTIdentity.ID,
					RandomSeed = TRandom.GetRandomSeedNetwork(),
					TimeStamp = NTTimeManager.NTTimeGame
				};
				this.NTSyncMelleController(creatureJobCombatMeleeControllerSync);
				MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeControllerSyncServer(creatureJobCombatMeleeControllerSync);
			}
			// The target is checked right after the walk step, so a building destroyed while the
			// creature was on its way ends the job before any attack.
			if (!this.CheckStatusControllerTargetAlreadyValid())
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK)
		{
			if (this.StatusControllerTarget != null)
			{
				this.CaluclateAttack();
				this.UpdateCombatMeleeServer();
				if (!this.CheckStatusControllerTargetAlreadyValid())
				{
					this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
				}
			}
			else
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// True while the target exists and is not dead, not fully blocked and not destroyed. The
	/// building path uses it as its keep-going condition.
	/// </summary>
	private bool CheckStatusControllerTargetAlreadyValid()
	{
		return !(this.StatusControllerTarget == null) && !this.StatusControllerTarget.IsDead() && !this.StatusControllerTarget.IsBlockedAll() && !this.StatusControllerTarget.IsDestroyed;
	}

	/// <summary>
	/// Server update for a plant target. There is no attack check or hunt repositioning; the job
	/// attacks once the walk is ready and finishes when the plant is dead or fully blocked.
	/// </summary>
	private void UpdateServerTerrainPlantTarget()
	{
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = this.UpdateNpcJobGoingToTerrainBlock();
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.ATTACK;
				NTS_CreatureJobCombatMeleeControllerSync creatureJobCombatMeleeControllerSync = new NTS_CreatureJobCombatMeleeControllerSync
				{
					NTIdentityIDCreature = this.CurrentCreature.NTIdentity.ID,
					RandomSeed = TRandom.GetRandomSeedNetwork(),
					TimeStamp = NTTimeManager.NTTimeGame
				};
				this.NTSyncMelleController(creatureJobCombatMeleeControllerSync);
				MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeControllerSyncServer(creatureJobCombatMeleeControllerSync);
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK)
		{
			if (this.StatusControllerTarget != null)
			{
				this.CaluclateAttack();
				this.UpdateCombatMeleeServer();
				if (this.StatusControllerTarget.IsDead() || this.StatusControllerTarget.IsBlockedAll())
				{
					this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
				}
			}
			else
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// Server update for an item container target. Besides the melee swings, a destroy timer runs
	/// during the attack phase, and the container is destroyed when the timer finishes.
	/// </summary>
	private void UpdateServerItemContainerTarget()
	{
		CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
		if (linkedCreatureCombatController.IsCheckAttack && AICF.AICF_TrySearchAttackJobMeleeAttackFromItemContainerServer(this.CurrentCreature, this.StatusControllerTarget))
		{
			return;
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = this.UpdateNpcJobGoingToTerrainBlock();
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.ATTACK;
				NTS_CreatureJobCombatMeleeControllerSync creatureJobCombatMeleeControllerSync = new NTS_CreatureJobCombatMeleeControllerSync
				{
					NTIdentityIDCreature = this.CurrentCreature.NTIdentity.ID,
					RandomSeed = TRandom.GetRandomSeedNetwork(),
					TimeStamp = NTTimeManager.NTTimeGame
				};
				this.NTSyncMelleController(creatureJobCombatMeleeControllerSync);
				MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeControllerSyncServer(creatureJobCombatMeleeControllerSync);
				// Animals show a work panel. It is opened here with the timer's current value,
				// which is not zero if the job was loaded mid-attack.
				if (this.CurrentAnimal != null)
				{
					this.CurrentAnimal.TryReInitWorkPanelTrue(this.NTTimerDestroyItemContainer.GetValue01());
				}
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK)
		{
			if (this.StatusControllerTarget != null)
			{
				this.CaluclateAttack();
				this.UpdateCombatMeleeServer();
				// The timer only advances while attacking. Walking away and back through
				// NTSPathUpdateAction keeps its progress because nothing here resets it.
				this.NTTimerDestroyItemContainer.Update();
				if (this.CurrentAnimal != null)
				{
					this.CurrentAnimal.TryReInitWorkSetFillAmount(this.NTTimerDestroyItemContainer.GetValue01());
				}
				// Destroying the container sets FINISHED; the dead or blocked check below can only
				// set the same state, so the order of the two checks does not change the outcome.
				if (this.NTTimerDestroyItemContainer.IsFinished())
				{
					this.DestroyItemContainer();
					this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
				}
				if (this.StatusControllerTarget.IsDead() || this.StatusControllerTarget.IsBlockedAll())
				{
					this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
				}
			}
			else
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.FINISHED;
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_FINISHED);
		}
	}

	/// <summary>
	/// Does nothing on clients. On the server it destroys the container, re-checks every job (jobs
	/// that referred to the container can be affected), and then runs the job-finish controller.
	/// </summary>
	private void DestroyItemContainer()
	{
		if (NTSettings.IsServer())
		{
			ItemCreator.DestroyItemContainerServer((ItemContainer)this.StatusControllerTarget.ReferencedObject, ItemCreator.DESTROY_TYPE.DETROYED);
			NpcJobManager.CheckAllJobsValidServer();
			NpcJobFinishController npcJobFinishControllerServer = NpcJobManager.NpcJobFinishControllerServer;
			NpcJobManager.ExecuteNpcJobFinishControllerServer();
		}
	}

	/// <summary>
	/// Lets outside code drop the current target. UpdateServerCreatureTarget then runs the search
	/// on its next call, and UpdateServerAOE ends the job.
	/// </summary>
	public void SetSearchNewTargetServer()
	{
		this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.SEARCH_NEW_TARGET;
	}

	/// <summary>
	/// Client entry point for the sync message that the server broadcasts when an attack phase
	/// begins.
	/// </summary>
	public void NTSyncMelleControllerClient(NTS_CreatureJobCombatMeleeControllerSync nts)
	{
		this.NTSyncMelleController(nts);
	}

	/// <summary>
	/// Shared by the server, before it sends the sync, and by the client on receipt, so both sides
	/// put the melee controller into combat state with the same timestamp, weapon speed, animation
	/// offset and seed.
	/// </summary>
	private void NTSyncMelleController(NTS_CreatureJobCombatMeleeControllerSync nts)
	{
		CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
		linkedCreatureCombatController.SetInMeleeCombatStateAction(true);
		linkedCreatureCombatController.ReInitCombatMeeleController(nts.TimeStamp, linkedCreatureCombatController.CombatInfoMeleeFinal.WeaponMeleeSpeed, linkedCreatureCombatController.CombatInfoMeleeFinal.AnimationOffSet, nts.RandomSeed);
	}

	/// <summary>
	/// Despite its name, UpdateJobClient also calls this, so client and server drive the same melee
	/// controller update with the same inputs.
	/// </summary>
	private void UpdateCombatMeleeServer()
	{
		CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
		linkedCreatureCombatController.CombatMeeleController.Update(this.CurrentCreature, this.StatusControllerTarget, linkedCreatureCombatController.CombatInfoMeleeFinal, (this.CurrentNpc == null) ? null : this.CurrentNpc.NpcItemUseController.ItemUnitWeapon.Item);
	}

	/// <summary>
	/// Only creature targets are tracked. When the hunt controller reports that the chase position
	/// is out of date, a new melee position is worked out from the last path target and the hunt
	/// controller is reset. The job walks there, or ends with the no-path reason when no block is
	/// found.
	/// </summary>
	private void UpdateHuntingControllerServer()
	{
		if (this.StatusControllerTarget is CreatureStatusController && this.CombatHuntController.UpdateMelee(Creature.TryGetStatusControllerOfCreature(this.CurrentCreature), this.StatusControllerTarget))
		{
			TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(Creature.TryGetStatusControllerOfCreature(this.CurrentCreature), this.StatusControllerTarget, this.TerrainPathNavigator.LastTerrainBlockTargetAIPath);
			this.CombatHuntController.ReInit(this.StatusControllerTarget);
			if (terrainBlock != null)
			{
				this.SendPathUpdateServer(terrainBlock);
				return;
			}
			NpcJobManager.FinishJobServer(this.CurrentCreature, JobBase.JOB_FINISHREASON_NOPATH);
		}
	}

	/// <summary>
	/// The path update carries no end rotation (-1). It is applied locally first and then sent, so
	/// the server's own state does not wait on the network.
	/// </summary>
	private void SendPathUpdateServer(TerrainBlock terrainBlockTarget)
	{
		NTS_NpcJobCombatMeleePathUpdate nts_NpcJobCombatMeleePathUpdate = new NTS_NpcJobCombatMeleePathUpdate
		{
			Type = NTS_NpcJobCombatMeleePathUpdate.TYPE.MELEE,
			NTS_CreatureJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(this.CurrentCreature, terrainBlockTarget, -1f)
		};
		this.NTSPathUpdateAction(nts_NpcJobCombatMeleePathUpdate);
		MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobCombatMeleePathUpdateServer(nts_NpcJobCombatMeleePathUpdate);
	}

	/// <summary>
	/// Replaces the path, clears the reached-target markers so the walk starts fresh, and returns
	/// to the walking state, which makes the next update use the walking branch.
	/// </summary>
	public void NTSPathUpdateAction(NTS_NpcJobCombatMeleePathUpdate nts)
	{
		this.ReInitPath(nts.NTS_CreatureJobNpcInit);
		this.ResetReachedTerrainPathTargets();
		this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK;
	}

	/// <summary>
	/// Client-side mirror of the server update. It moves from walking to attacking when the path
	/// step reports ready, but never sets SEARCH_NEW_TARGET or FINISHED itself.
	/// </summary>
	public override void UpdateJobClient()
	{
		base.UpdateJobClient();
		if (this.CheckClientInvalid())
		{
			return;
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.GOINGTO_TERRAINBLOCK)
		{
			JobBase.STATUS_PROGRESSSTATE status_PROGRESSSTATE = this.UpdateNpcJobGoingToTerrainBlock();
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_INVALID)
			{
				return;
			}
			if (status_PROGRESSSTATE == JobBase.STATUS_PROGRESSSTATE.IS_READY)
			{
				this.ProgressState = CreatureJobCombatMelee.PROGESSSTATE.ATTACK;
				if (this.StatusControllerTarget is ItemContainerStatusController && this.CurrentAnimal != null)
				{
					this.CurrentAnimal.TryReInitWorkPanelTrue(this.NTTimerDestroyItemContainer.GetValue01());
				}
			}
		}
		if (this.ProgressState == CreatureJobCombatMelee.PROGESSSTATE.ATTACK)
		{
			// As on the server, area attacks stop calling the melee controller once
			// MaxAttacksAOECount attacks are counted; the client has no after-attack timer.
			if (this.Type == CreatureJobCombatMelee.TYPE.AOE_ANGLE)
			{
				CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
				int attacksCount = linkedCreatureCombatController.CombatMeeleController.GetAttacksCount();
				if (attacksCount < this.MaxAttacksAOECount)
				{
					this.UpdateCombatMeleeAOE();
				}
			}
			else
			{
				if (this.StatusControllerTarget != null)
				{
					this.CaluclateAttack();
					this.UpdateCombatMeleeServer();
				}
				// The client advances its own copy of the destroy timer so the animal's fill bar
				// moves, but only the server destroys the container.
				if (this.StatusControllerTarget is ItemContainerStatusController)
				{
					this.NTTimerDestroyItemContainer.Update();
					if (this.CurrentAnimal != null)
					{
						this.CurrentAnimal.TryReInitWorkSetFillAmount(this.NTTimerDestroyItemContainer.GetValue01());
					}
				}
			}
		}
	}

	/// <summary>
	/// A client job whose target could not be resolved is marked invalid, which stops later updates
	/// and the description. Area attacks are exempt because their target is always null.
	/// </summary>
	protected override bool CheckClientInvalid()
	{
		if (base.IsClientInvalid)
		{
			return true;
		}
		if (this.Type == CreatureJobCombatMelee.TYPE.AOE_ANGLE)
		{
			return base.CheckClientInvalid();
		}
		if (this.StatusControllerTarget == null)
		{
			base.SetIsClientInvalid();
		}
		return base.CheckClientInvalid();
	}

	/// <summary>
	/// NPCs turn their head toward the target's aim point. Plants and containers get no body turn,
	/// because their end rotation was already chosen when the job was created.
	/// </summary>
	private void CaluclateAttack()
	{
		if (this.CurrentNpc != null)
		{
			this.CurrentNpc.NpcAnimationController.CalculateHeadAngleXToTarget(this.CurrentNpc.NpcStatusController.GetAimMiddlePosition(), this.StatusControllerTarget.GetAimMiddlePosition());
		}
		if (this.StatusControllerTarget is TerrainPlantStatusController || this.StatusControllerTarget is ItemContainerStatusController)
		{
			return;
		}
		// The end rotation becomes the direction from this creature to the target, with world up
		// as the up axis.
		this.TerrainPathNavigator.SetEndRotation(Quaternion.LookRotation((this.StatusControllerTarget.transform.position - this.CurrentCreature.transform.position).normalized, Vector3.up).eulerAngles);
	}

	/// <summary>
	/// Undoes what ReInit set up: the combat controller's target and melee state, the NPC hunting
	/// state, the attacker registration, the container link and the animal's work panel. Base
	/// cleanup runs first.
	/// </summary>
	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		base.FinishJob(npcJobFinishReason, nextJob);
		CreatureCombatController linkedCreatureCombatController = this.CurrentCreature.LinkedCreatureCombatController;
		linkedCreatureCombatController.StatusControllerTarget = null;
		linkedCreatureCombatController.SetInMeleeCombatStateAction(false);
		if (this.Type == CreatureJobCombatMelee.TYPE.HUNT || this.Type == CreatureJobCombatMelee.TYPE.BREAKDOWN || this.Type == CreatureJobCombatMelee.TYPE.HUNT_DIRECT)
		{
			if (this.CurrentNpc != null)
			{
				this.CurrentNpc.CreatureCombatController.SetHuntingStateAction(false, false);
			}
		}
		// The status controller is fetched again here rather than read from StatusControllerMain;
		// both come from the same lookup on CurrentCreature.
		this.TryMakeMeleeAssignAction(Creature.TryGetStatusControllerOfCreature(this.CurrentCreature), this.StatusControllerTarget, false);
		if (this.StatusControllerTarget is ItemContainerStatusController)
		{
			((ItemContainerStatusController)this.StatusControllerTarget).LinkedAttackObject = null;
		}
		if (this.CurrentAnimal != null)
		{
			this.CurrentAnimal.TryReInitWorkPanelFalse();
		}
	}

	/// <summary>
	/// Clears the creature's current job with the finish reason carried in the message, then builds
	/// the new job and installs it. ReInit runs between the two calls, so the new job is configured
	/// before the controller holds it.
	/// </summary>
	public static CreatureJobCombatMelee CreateFromNTS(NTS_CreatureJobCombatMeleeInit nts)
	{
		Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(null, JobBase.GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));
		CreatureJobCombatMelee creatureJobCombatMelee = new CreatureJobCombatMelee();
		creatureJobCombatMelee.ReInit(objectAs, nts);
		Creature.TryGetCreatureJobController(objectAs).SetNewNpcJob(creatureJobCombatMelee, null);
		return creatureJobCombatMelee;
	}

	/// <summary>
	/// Server check of an incoming init message. Each JVF check fills invalid when it fails. On
	/// success, the message is rebuilt from server-side objects: the target ID is re-read from the
	/// resolved status controller, and the seed, type, combat flag and end rotation are carried
	/// over.
	/// </summary>
	public static bool CheckNTSValidServer(ref NTS_CreatureJobCombatMeleeInit nts, ref JVF.INVALID invalid, int ownerID)
	{
		Creature objectAs = NTIdentityManager.GetObjectAs<Creature>(nts.NTS_NpcJobNpcInit.NTIdentityID);
		StatusController statusControllerOfNTIdentityID = StatusController.GetStatusControllerOfNTIdentityID(nts.NTIdentityIDTarget);
		MoveController moveControllerOfCreature = Creature.TryGetMoveControllerOfCreature(objectAs);
		CreatureJobCombatMelee.TYPE type = (CreatureJobCombatMelee.TYPE)nts.Type;
		// The last argument is true for the two hunt types, which changes how the general creature
		// check treats the request.
		if (!JVF.CheckCreatureGeneralValid(objectAs, ownerID, nts.GetType(), ref invalid, type == CreatureJobCombatMelee.TYPE.HUNT || type == CreatureJobCombatMelee.TYPE.HUNT_DIRECT))
		{
			return false;
		}
		// Area attacks carry no target, so only they skip the status controller check.
		if (type != CreatureJobCombatMelee.TYPE.AOE_ANGLE && !JVF.CheckStatusControllerValid(objectAs, statusControllerOfNTIdentityID, ref invalid))
		{
			return false;
		}
		if (!JVF.CheckNpcInteractionWeaponInvalid(objectAs, statusControllerOfNTIdentityID, ref invalid))
		{
			return false;
		}
		if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, moveControllerOfCreature.TPNL, ref invalid))
		{
			return false;
		}
		// The target block is re-derived from the path init that the previous check accepted, and
		// CreateNTS rebuilds the message from it.
		TerrainBlock terrainBlockTarget = NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit);
		nts = CreatureJobCombatMelee.CreateNTS(objectAs, terrainBlockTarget, statusControllerOfNTIdentityID, nts.RandomSeed, type, nts.IsInCombat, nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit.EndRotation);
		return true;
	}

	/// <summary>
	/// Goes through the owner's hunt marks in the order the terrain job manager sorts them for the
	/// NPC's current block, and returns the first valid job. When none is valid, it returns a null
	/// result.
	/// </summary>
	public static JobSelectInfo SearchJobHunt(Npc npc)
	{
		List<TerrainJobHuntAnimal> sortedTerrainJobsHuntAnimalList = TerrainJobManager.GetSortedTerrainJobsHuntAnimalList(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);
		foreach (TerrainJobHuntAnimal terrainJobHuntAnimal in sortedTerrainJobsHuntAnimalList)
		{
			JobSelectInfo jobSelectInfo = CreatureJobCombatMelee.CreateJobSelectInfoHunt(npc, terrainJobHuntAnimal.Animal.AnimalStatusController);
			if (jobSelectInfo.IsValid && !jobSelectInfo.IsNull)
			{
				return jobSelectInfo;
			}
		}
		return JobSelectInfo.Null();
	}

	/// <summary>
	/// Command entry point for a player-chosen hunt; it applies the same rules as the automatic
	/// search.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoHuntCommand(Npc npc, StatusController statusControllerTarget)
	{
		return CreatureJobCombatMelee.CreateJobSelectInfoHunt(npc, statusControllerTarget);
	}

	/// <summary>
	/// Returns a silent null result for targets that can never be hunted this way: non-animals,
	/// ranged attackers, self-targeting and failed weapon checks. Targets that are blocked for a
	/// reason the player can fix return an invalid result with a message: pacifist, already hunting
	/// this target, no hunt mark, a mark owned by someone else, or no reachable position.
	/// </summary>
	private static JobSelectInfo CreateJobSelectInfoHunt(Npc npc, StatusController statusControllerTarget)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfoHunt);
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(npc);
		if (!(statusControllerTarget.ReferencedObject is Animal))
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.CreatureCombatController.IsRangeAttack() || npc.NpcStatusController == statusControllerTarget || statusControllerTarget == null)
		{
			return jobSelectInfo.RetNull();
		}
		if (!JVF.CheckNpcInteractionWeaponInvalid(npc, statusControllerTarget, ref JVF.DEAD_INVALID))
		{
			return jobSelectInfo.RetNull();
		}
		string name = statusControllerTarget.GetName();
		string str = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_hunt_command"), new string[]
		{
			name
		});
		if (NpcTraitManager.CheckTraitPacifist(npc))
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_SET(NpcTraitManager.GetNamePacifist()), JVF.INVALID.UNKNOWN);
		}
		Animal animal = (Animal)statusControllerTarget.ReferencedObject;
		TerrainJobHuntAnimal terrainJobHuntAnimal = TerrainJobManager.CheckIfTerrainJobsHuntAnimalAlreadyExists(animal);
		if (npc.CreatureCombatController.StatusControllerTarget == statusControllerTarget)
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_ALREADY_ACTIVE, JVF.INVALID.UNKNOWN);
		}
		if (terrainJobHuntAnimal == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_NOMARK, JVF.INVALID.UNKNOWN);
		}
		// The hunt mark must belong to the NPC's own owner; a mark placed by another owner gives
		// the "no main" message.
		if (terrainJobHuntAnimal.NTIdentity.OwnerID != npc.NTIdentity.OwnerID)
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
		}
		TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(npc.NpcStatusController, statusControllerTarget, statusController.GetTerrainBlockOfStatusController());
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		// Builds an ordinary HUNT with seed 0 and no combat flag, so the job starts by walking to
		// the computed block.
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(npc, terrainBlock, statusControllerTarget, 0, CreatureJobCombatMelee.TYPE.HUNT, false, -1f);
		return jobSelectInfo.RetValidWithMsg(str);
	}

	/// <summary>
	/// Direct hunt: unlike CreateJobSelectInfoHunt, this path has no animal-only rule, no hunt-mark
	/// requirement and no ranged-attacker check. It produces HUNT_DIRECT, which stops once the
	/// target is immobilized.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoHuntInstant(Npc npc, StatusController statusControllerTarget)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfoHunt);
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(npc);
		if (npc.NpcStatusController == statusControllerTarget || statusControllerTarget == null)
		{
			return jobSelectInfo.RetNull();
		}
		if (!JVF.CheckNpcInteractionWeaponInvalid(npc, statusControllerTarget, ref JVF.DEAD_INVALID))
		{
			return jobSelectInfo.RetNull();
		}
		string name = statusControllerTarget.GetName();
		string str = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_hunt_command"), new string[]
		{
			name
		});
		if (NpcTraitManager.CheckTraitPacifist(npc))
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_SET(NpcTraitManager.GetNamePacifist()), JVF.INVALID.UNKNOWN);
		}
		if (npc.CreatureCombatController.StatusControllerTarget == statusControllerTarget)
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_ALREADY_ACTIVE, JVF.INVALID.UNKNOWN);
		}
		TerrainBlock terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(npc.NpcStatusController, statusControllerTarget, statusController.GetTerrainBlockOfStatusController());
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(str + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(npc, terrainBlock, statusControllerTarget, 0, CreatureJobCombatMelee.TYPE.HUNT_DIRECT, false, -1f);
		return jobSelectInfo.RetValidWithMsg(str);
	}

	/// <summary>
	/// Handles only creature and building targets. For any other target the block stays null, and
	/// the method returns a null result. A building can adjust endRotation through the ref
	/// parameter, and the job is created as COMBAT.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoBreakDown(Creature creature, StatusController statusControllerTarget, float endRotation = -1f)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
		if (statusController == statusControllerTarget || statusControllerTarget == null || statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll())
		{
			return jobSelectInfo.RetNull();
		}
		if (!JVF.CheckNpcInteractionWeaponInvalid(creature, statusControllerTarget, ref JVF.DEAD_INVALID))
		{
			return jobSelectInfo.RetNull();
		}
		jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		string name = statusControllerTarget.GetName();
		TerrainBlock terrainBlock = null;
		if (statusControllerTarget is CreatureStatusController)
		{
			terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(statusController, statusControllerTarget, statusController.GetTerrainBlockOfStatusController());
		}
		if (statusControllerTarget is BuildComponentStatusController)
		{
			BuildComponentStatusController buildComponentStatusController = (BuildComponentStatusController)statusControllerTarget;
			terrainBlock = ((BuildComponent)buildComponentStatusController.ReferencedObject).GetValidTerrainBlockForAttack(creature, ref endRotation);
		}
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetNull();
		}
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(creature, terrainBlock, statusControllerTarget, 0, CreatureJobCombatMelee.TYPE.COMBAT, false, endRotation);
		return jobSelectInfo.RetValid();
	}

	/// <summary>
	/// Area attack performed in place: the target block is the creature's current block and no
	/// target ID is set. A fresh network seed is created, and the combat flag is set. It returns a
	/// null result if the creature's current block is unknown.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoAOE(Creature creature, float endRotation = -1f)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		if (creature is Animal)
		{
			jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfoAnimal);
		}
		StatusController statusController2 = Creature.TryGetStatusControllerOfCreature(creature);
		TerrainBlock currentTerrainBlock = Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock();
		if (currentTerrainBlock == null)
		{
			return jobSelectInfo.RetNull();
		}
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(creature, currentTerrainBlock, null, TRandom.GetRandomSeedNetwork(), CreatureJobCombatMelee.TYPE.AOE_ANGLE, true, endRotation);
		return jobSelectInfo.RetValid();
	}

	/// <summary>
	/// AI-chosen attack. The creature must be able to move and already be in combat state, and the
	/// target must be a live, free, grounded target that is not immobilized. Each target class
	/// picks its own block; plants and containers also get a random end rotation between -180 and
	/// 180 degrees.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoAI(Creature creature, StatusController statusControllerTarget, float endRotation = -1f)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		if (creature is Animal)
		{
			jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfoAnimal);
		}
		if (creature.IsMeleeCombatStatic())
		{
			Log.Writeln(Log.WARN, "STATIC OBJECT TRIED MELEE ATTACK WITH MOVE");
			return jobSelectInfo.RetNull();
		}
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
		// Self-targeting, a null target and any disabled or airborne target all give a silent null
		// result, as does a creature that is not in combat state.
		if (statusController == statusControllerTarget || statusControllerTarget == null || statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsImmobilized() || statusControllerTarget.IsInJump() || !Creature.TryGetCombatControllerOfCreature(creature).IsInCombatState)
		{
			return jobSelectInfo.RetNull();
		}
		TerrainBlock terrainBlock = null;
		if (statusControllerTarget is CreatureStatusController)
		{
			terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(statusController, statusControllerTarget, statusController.GetTerrainBlockOfStatusController());
		}
		if (statusControllerTarget is TerrainPlantStatusController)
		{
			TerrainPlantStatusController terrainPlantStatusController = (TerrainPlantStatusController)statusControllerTarget;
			terrainBlock = terrainPlantStatusController.TerrainPlant.TerrainBlock;
			endRotation = TRandom.Range(-180f, 180f);
		}
		if (statusControllerTarget is BuildComponentStatusController)
		{
			BuildComponentStatusController buildComponentStatusController = (BuildComponentStatusController)statusControllerTarget;
			terrainBlock = ((BuildComponent)buildComponentStatusController.ReferencedObject).GetValidTerrainBlockForAttack(creature, ref endRotation);
		}
		if (statusControllerTarget is ItemContainerStatusController)
		{
			ItemContainerStatusController itemContainerStatusController = (ItemContainerStatusController)statusControllerTarget;
			terrainBlock = ((ItemContainer)itemContainerStatusController.ReferencedObject).TerrainBlock;
			endRotation = TRandom.Range(-180f, 180f);
		}
		if (NpcTraitManager.CheckTraitPacifist(creature as Npc))
		{
			return jobSelectInfo.RetNull();
		}
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetNull();
		}
		CreatureJobCombatMelee.TYPE type = CreatureJobCombatMelee.TYPE.COMBAT;
		if (statusControllerTarget.IsImmobilized())
		{
			type = CreatureJobCombatMelee.TYPE.EXECUTE;
		}
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(creature, terrainBlock, statusControllerTarget, 0, type, false, endRotation);
		return jobSelectInfo.RetValid();
	}

	/// <summary>
	/// NPC breakdown attack: same target filters as the AI path, plus a refusal when the NPC
	/// already targets this status controller. The end rotation starts at -1 and only a building
	/// target can change it.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoBreakDown(Npc npc, StatusController statusControllerTarget)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		if (npc.NpcStatusController == statusControllerTarget || statusControllerTarget == null || statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsImmobilized() || statusControllerTarget.IsInJump())
		{
			return jobSelectInfo.RetNull();
		}
		if (npc.CreatureCombatController.StatusControllerTarget == statusControllerTarget)
		{
			return jobSelectInfo.RetNull();
		}
		float num = -1f;
		TerrainBlock terrainBlock = null;
		if (statusControllerTarget is CreatureStatusController)
		{
			terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(npc.NpcStatusController, statusControllerTarget, npc.NpcStatusController.GetTerrainBlockOfStatusController());
		}
		else if (statusControllerTarget is BuildComponentStatusController)
		{
			BuildComponentStatusController buildComponentStatusController = (BuildComponentStatusController)statusControllerTarget;
			terrainBlock = ((BuildComponent)buildComponentStatusController.ReferencedObject).GetValidTerrainBlockForAttack(npc, ref num);
		}
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetNull();
		}
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(npc, terrainBlock, statusControllerTarget, 0, CreatureJobCombatMelee.TYPE.BREAKDOWN, false, num);
		return jobSelectInfo.RetValid();
	}

	/// <summary>
	/// Player command attack. Creature, building and container targets each pick a block. str is
	/// the confirmation text, which can carry a killer tag; str2 is the same command text without
	/// that tag and is used in rejection messages.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfo(Creature creature, StatusController statusControllerTarget, float endRotation = -1f)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		StatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
		if (statusController == statusControllerTarget || statusControllerTarget == null || statusControllerTarget.IsDead() || statusControllerTarget.IsBlockedAll() || statusControllerTarget.IsInJump() || !Creature.TryGetCombatControllerOfCreature(creature).IsInCombatState)
		{
			return jobSelectInfo.RetNull();
		}
		if (!JVF.CheckNpcInteractionWeaponInvalid(creature, statusControllerTarget, ref JVF.DEAD_INVALID))
		{
			return jobSelectInfo.RetNull();
		}
		// Trees and rocks are status controllers too, but this path never creates an attack on
		// them.
		if (statusControllerTarget is TerrainTreeStatusController || statusControllerTarget is TerrainRockStatusController)
		{
			return jobSelectInfo.RetNull();
		}
		bool flag = statusControllerTarget is BuildComponentStatusController;
		if (flag)
		{
			CreatureCombatController creatureCombatController = Creature.TryGetCombatControllerOfCreature(creature);
			BuildComponent buildComponent = ((BuildComponentStatusController)statusControllerTarget).BuildComponent;
			if (!CombatManager.CheckAttackBuildComponentValid(buildComponent, creatureCombatController, creature.NTIdentity.OwnerID))
			{
				return jobSelectInfo.RetNull();
			}
		}
		jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		string name = statusControllerTarget.GetName();
		TerrainBlock terrainBlock = null;
		if (statusControllerTarget is CreatureStatusController)
		{
			terrainBlock = CombatManager.CaluclateRangeHuntingPositionMelee(statusController, statusControllerTarget, statusController.GetTerrainBlockOfStatusController());
		}
		if (statusControllerTarget is BuildComponentStatusController)
		{
			BuildComponentStatusController buildComponentStatusController = (BuildComponentStatusController)statusControllerTarget;
			terrainBlock = ((BuildComponent)buildComponentStatusController.ReferencedObject).GetValidTerrainBlockForAttack(creature, ref endRotation);
		}
		if (statusControllerTarget is ItemContainerStatusController)
		{
			ItemContainerStatusController itemContainerStatusController = (ItemContainerStatusController)statusControllerTarget;
			terrainBlock = ((ItemContainer)itemContainerStatusController.ReferencedObject).TerrainBlock;
			endRotation = TRandom.Range(-180f, 180f);
		}
		string str = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatmelee_command"), new string[]
		{
			name
		});
		string str2 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatmelee_command"), new string[]
		{
			name
		});
		// An immobilized target switches both texts to the execute wording, matching the EXECUTE
		// type chosen further down.
		if (statusControllerTarget.IsImmobilized())
		{
			str = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatmelee_execute_command"), new string[]
			{
				name
			});
			str2 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatmelee_execute_command"), new string[]
			{
				name
			});
		}
		// Unless the debug setting allows it, attacks on player-owned creatures are limited. A
		// same-owner creature in breakdown gets the breakdown wording with no trait needed.
		// Another player-owned creature of a different owner is refused. The player's own
		// creatures need the killer trait; for example, a colonist ordered to attack a healthy
		// colonist of the same owner gets a confirmation with the killer tag only if it has that
		// trait.
		if (!DebugSettings.IS_ALLOWED_ATTACK_OWN_COLONISTS)
		{
			if (statusControllerTarget is CreatureStatusController)
			{
				bool flag2 = AIPlayerManager.IsPlayer(statusControllerTarget.GetNTIdentity().OwnerID);
				bool flag3 = creature.NTIdentity.OwnerID == statusControllerTarget.GetNTIdentity().OwnerID;
				if (flag3 && statusControllerTarget.IsInBreakDown())
				{
					str = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatmelee_breakdown_command"), new string[]
					{
						name
					});
					str2 = LanguageManager.ReplaceValues(LanguageManager.GetEntry("colonist_job_combatmelee_breakdown_command"), new string[]
					{
						name
					});
				}
				else if (flag2)
				{
					if (!flag3)
					{
						return jobSelectInfo.RetNull();
					}
					if (!NpcTraitManager.CheckTraitKiller(creature as Npc))
					{
						return jobSelectInfo.RetNull();
					}
					str += JobSelectInfo.MSG_SET(NpcTraitManager.GetNameKiller());
				}
				// Pacifists are rejected with a visible message rather than silently, so the
				// player sees why the order failed.
				if (NpcTraitManager.CheckTraitPacifist(creature as Npc))
				{
					return jobSelectInfo.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_SET(NpcTraitManager.GetNamePacifist()), JVF.INVALID.UNKNOWN);
				}
			}
			else if (statusControllerTarget is BuildComponentStatusController && NpcTraitManager.CheckTraitPacifist(creature as Npc))
			{
				return jobSelectInfo.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_SET(NpcTraitManager.GetNamePacifist()), JVF.INVALID.UNKNOWN);
			}
		}
		// A missing block gives a "no path" message instead of a silent null result.
		if (terrainBlock == null)
		{
			return jobSelectInfo.RetInvalidWithMsg(str2 + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}
		CreatureJobCombatMelee.TYPE type = CreatureJobCombatMelee.TYPE.COMBAT;
		if (statusControllerTarget.IsImmobilized())
		{
			type = CreatureJobCombatMelee.TYPE.EXECUTE;
		}
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(creature, terrainBlock, statusControllerTarget, 0, type, false, endRotation);
		return jobSelectInfo.RetValidWithMsg(str);
	}

	/// <summary>
	/// Builds the job from a block, seed and type given by the caller, with no checks, and always
	/// returns a valid result with an empty message. The combat flag is set, so ReInit starts the
	/// job in ATTACK.
	/// </summary>
	public static JobSelectInfo CreateJobSelectInfoForcedMelee(Creature creature, StatusController statusController, TerrainBlock terrainBlockTarget, int randomSeed, CreatureJobCombatMelee.TYPE type)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		jobSelectInfo = new JobSelectInfo(CreatureJobCombatMelee.NpcJobInfo);
		jobSelectInfo.NTS = CreatureJobCombatMelee.CreateNTS(creature, terrainBlockTarget, statusController, randomSeed, type, true, -1f);
		return jobSelectInfo.RetValidWithMsg(string.Empty);
	}

	/// <summary>
	/// Packs the init message. A null target is stored as ID -1, and the type is narrowed to a
	/// byte, which ReInit and CheckNTSValidServer cast back to TYPE.
	/// </summary>
	public static NTS_CreatureJobCombatMeleeInit CreateNTS(Creature creature, TerrainBlock terrainBlockTarget, StatusController statusControllerTarget, int randomSeed, CreatureJobCombatMelee.TYPE type, bool isInMeleeCombat, float endRotation = -1f)
	{
		return new NTS_CreatureJobCombatMeleeInit
		{
			NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(creature, terrainBlockTarget, endRotation),
			NTIdentityIDTarget = ((statusControllerTarget == null) ? -1 : statusControllerTarget.GetNTIdentity().ID),
			Type = (byte)type,
			IsInCombat = isInMeleeCombat,
			RandomSeed = randomSeed
		};
	}

	public static void LockNTS(NTS_NpcJobCombatRangeInit nts, bool isLock)
	{
		Npc objectAs = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
	}

	/// <summary>
	/// Counterpart of Load. A missing target is stored as -1, and both timers and the hunt
	/// controller save their own state.
	/// </summary>
	public SaveNpcJobCombatMelee Save()
	{
		return new SaveNpcJobCombatMelee
		{
			ProgressState = this.ProgressState,
			Type = this.Type,
			ntTimerAfterAOE = this.ntTimerAfterAOE.Save(),
			NTIdentiyTarget = ((this.StatusControllerTarget == null) ? -1 : this.StatusControllerTarget.GetNTIdentity().ID),
			SaveCombatHuntController = this.CombatHuntController.Save(),
			NTTimerDestroyItemContainer = this.NTTimerDestroyItemContainer.Save()
		};
	}

	/// <summary>
	/// Chosen when the job is created. It decides which exit rules apply to a target and whether
	/// the area-attack path is used.
	/// </summary>
	public CreatureJobCombatMelee.TYPE Type;

	/// <summary>
	/// Tracks the target during a chase and tells UpdateHuntingControllerServer when to recompute
	/// the melee position; it is persisted with the job.
	/// </summary>
	public CombatHuntController CombatHuntController = new CombatHuntController();

	/// <summary>
	/// The attacking creature's own status controller, looked up in ReInit and Load.
	/// </summary>
	public StatusController StatusControllerMain;

	/// <summary>
	/// Null for area attacks. For every other type, its runtime class selects the server update
	/// path.
	/// </summary>
	public StatusController StatusControllerTarget;

	/// <summary>
	/// Starts as GOINGTO_TERRAINBLOCK in a new instance, since that is the first enum member;
	/// ReInit moves it to ATTACK for area and in-combat starts.
	/// </summary>
	public CreatureJobCombatMelee.PROGESSSTATE ProgressState;

	/// <summary>
	/// Attack time needed to destroy a targeted container. It is constructed with 20000 in the same
	/// unit as ntTimerAfterAOE, which ReInit fills with seconds times 1000.
	/// </summary>
	public NTTimerCoolDown NTTimerDestroyItemContainer = new NTTimerCoolDown(20000L);

	/// <summary>
	/// Number of melee attacks an area-attack job makes before it waits out ntTimerAfterAOE and
	/// ends.
	/// </summary>
	public int MaxAttacksAOECount = 1;

	/// <summary>
	/// Wait after the last area attack. ReInit replaces the constructed 1000 with the weapon's AOE
	/// cooldown.
	/// </summary>
	private NTTimerCoolDown ntTimerAfterAOE = new NTTimerCoolDown(1000L);

	/// <summary>
	/// Default job info, shown with the melee attack icon.
	/// </summary>
	public static JobInfo NpcJobInfo = new JobInfo
	{
		TypeJob = typeof(CreatureJobCombatMelee),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.ATTACK_MELEE
	};

	/// <summary>
	/// Used by the hunt factories so that hunting jobs show the hunter icon.
	/// </summary>
	public static JobInfo NpcJobInfoHunt = new JobInfo
	{
		TypeJob = typeof(CreatureJobCombatMelee),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.HUNTER
	};

	/// <summary>
	/// Used for animals so that their attacks show the animal melee icon.
	/// </summary>
	public static JobInfo NpcJobInfoAnimal = new JobInfo
	{
		TypeJob = typeof(CreatureJobCombatMelee),
		NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.ANIMAL_ATTACK_MELEE
	};

	/// <summary>
	/// Sent as a byte in the init message, so each member's position is its value on the wire.
	/// </summary>
	public enum TYPE
	{
		COMBAT,
		HUNT,
		/// <summary>
		/// The only type that keeps attacking an immobilized target in every phase.
		/// </summary>
		EXECUTE,
		BREAKDOWN,
		/// <summary>
		/// Hunt started without a hunt mark; it stops once the target is immobilized.
		/// </summary>
		HUNT_DIRECT,
		/// <summary>
		/// Attack performed in place, with no target and a fixed attack count.
		/// </summary>
		AOE_ANGLE
	}

	/// <summary>
	/// States of the per-update state machine; the update methods test them in this order and can
	/// move forward through several in one call.
	/// </summary>
	public enum PROGESSSTATE
	{
		GOINGTO_TERRAINBLOCK,
		ATTACK,
		SEARCH_NEW_TARGET,
		FINISHED
	}
}
