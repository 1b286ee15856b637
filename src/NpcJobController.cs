/*
 * Keeps an NPC's job settings (section priorities and on flags, plus doctor sub-section
 * priorities) and runs its server-side job choice each tick. Init builds the lists, and Load and
 * Save copy them to and from a save record by index. The NTChange methods edit one entry locally,
 * then queue a network state update that peers apply through NTOnStateUpdateJobSections or
 * NTChangeJobSelectionTypeStateUpdate. UpdateNpcJobControllerServer checks scene and status gates
 * and advances the current job. Then, when a shared cooldown allows, it runs CheckWantJob to react
 * to food, sleep, rest and entertainment needs, and SearchUpdate to fill an empty job slot through
 * a chain of fallbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

public class NpcJobController : CreatureJobController
{
	/// <summary>
	/// Set in Init by casting the creature, so Init throws InvalidCastException for any creature
	/// that is not an Npc.
	/// </summary>
	public Npc Npc { get; private set; }
	/// <summary>
	/// Length of the player-command timer, passed to ReInit in the same units as
	/// NTTimeManager.NTTimeGame.
	/// </summary>
	public static long TIME_PLAYERCOMMAND = 75000L;

	/// <summary>
	/// Synced as a single byte: 1 is sent when the mode is BY_IS_ON and 0 otherwise, and receivers
	/// cast that byte straight back to the enum.
	/// </summary>
	public NpcJobManager.JOB_SELECTION_TYPE JobSelectionType;
	/// <summary>
	/// Load, Save and network snapshots all match entries by position, so the order produced by
	/// NpcJobManager.CreateNpcJobSectionsList must stay stable.
	/// </summary>
	public List<NpcJobManager.NpcJobSection> NpcJobSections = new List<NpcJobManager.NpcJobSection>();
	/// <summary>
	/// Matched by position like NpcJobSections; any change here is followed by
	/// AIMedicalManager.TryReInitBuildComponents for the NPC's owner.
	/// </summary>
	public List<NpcJobManager.NpcJobSubSection> NpcJobSubSectionsDoctor = new List<NpcJobManager.NpcJobSubSection>();
	/// <summary>
	/// Gates every job search: Update is called, and the search goes ahead only when Check passes.
	/// Init calls SetMax, and a failed search calls SetMin.
	/// </summary>
	public SyncTimerCoolDown syncTimerInvalidWait = new SyncTimerCoolDown(3f);
	/// <summary>
	/// While this timer is not finished, CheckWantJob leaves the NPC's current work alone and does
	/// not act on its needs.
	/// </summary>
	public NTTimerExpire NTTimerExpirePlayerCommand = new NTTimerExpire();

	/// <summary>
	/// Must run before Load, because Load only overwrites entries that already exist in the lists
	/// built here.
	/// </summary>
	public override void Init(Creature creature)
	{
		base.Init(creature);
		this.JobSelectionType = NpcJobManager.JOB_SELECTION_TYPE.BY_IS_ON;
		this.Npc = (Npc)creature;
		NpcJobManager.CreateNpcJobSectionsList(this.NpcJobSections);
		NpcJobManager.CreateNpcJobSubSectionsDoctorList(this.NpcJobSubSectionsDoctor);
		this.syncTimerInvalidWait.SetMax();
	}

	/// <summary>
	/// Copies saved values by index up to the shorter of the two lengths. For example, with 5 saved
	/// sections and 7 current ones, entries 0 to 4 are overwritten and entries 5 and 6 keep their
	/// Init defaults, while any saved entries beyond the current count are dropped.
	/// </summary>
	public void Load(SaveNpcJobController save)
	{
		this.JobSelectionType = save.JobSelectionType;
		for (int i = 0; i < save.SaveNpcJobSections.Length; i++)
		{
			if (i >= this.NpcJobSections.Count)
				break;
			this.NpcJobSections[i].Priority = save.SaveNpcJobSections[i].Priority;
			this.NpcJobSections[i].IsOn = save.SaveNpcJobSections[i].IsOn;
			this.NpcJobSections[i].TalentLevel = save.SaveNpcJobSections[i].TalentLevel;
			this.NpcJobSections[i].SkillRelationValue = save.SaveNpcJobSections[i].SkillRelationValue;
		}
		if (this.Npc.UITopNpcSectionMainPanelScript != null)
		{
			this.Npc.UITopNpcSectionMainPanelScript.RecheckJobButtons();
		}
		// An empty saved doctor list rebuilds the defaults instead of keeping whatever the list
		// held before.
		if (save.SaveNpcSubJobSectionsDoctor.Count == 0)
		{
			NpcJobManager.CreateNpcJobSubSectionsDoctorList(this.NpcJobSubSectionsDoctor);
		}
		else
		{
			for (int j = 0; j < save.SaveNpcSubJobSectionsDoctor.Count; j++)
			{
				if (j >= this.NpcJobSubSectionsDoctor.Count)
					break;
				this.NpcJobSubSectionsDoctor[j].Priority = save.SaveNpcSubJobSectionsDoctor[j].Priority;
				this.NpcJobSubSectionsDoctor[j].IsOn = save.SaveNpcSubJobSectionsDoctor[j].IsOn;
			}
		}
		// Restores the player-command timer, so a command that was active at save time keeps
		// suppressing need handling after loading.
		this.NTTimerExpirePlayerCommand.Load(save.NTTimerExpirePlayerCommand);
	}

	/// <summary>
	/// Builds a save record that mirrors the lists one entry per index, in the order Load reads
	/// them back.
	/// </summary>
	public SaveNpcJobController Save()
	{
		SaveNpcJobController saveNpcJobController = new SaveNpcJobController
		{
			JobSelectionType = this.JobSelectionType,
			SaveNpcJobSections = new SaveNpcJobController.SaveNpcJobSection[this.NpcJobSections.Count],
			NTTimerExpirePlayerCommand = this.NTTimerExpirePlayerCommand.Save()
		};
		for (int i = 0; i < this.NpcJobSections.Count; i++)
		{
			// TalentLevel is narrowed to a byte here, so only values from 0 to 255 survive a save
			// and load unchanged.
			saveNpcJobController.SaveNpcJobSections[i] = new SaveNpcJobController.SaveNpcJobSection
			{
				Priority = this.NpcJobSections[i].Priority,
				IsOn = this.NpcJobSections[i].IsOn,
				TalentLevel = (byte)this.NpcJobSections[i].TalentLevel,
				SkillRelationValue = this.NpcJobSections[i].SkillRelationValue
			};
		}
		for (int j = 0; j < this.NpcJobSubSectionsDoctor.Count; j++)
		{
			// Entries are appended, so this relies on SaveNpcJobController creating an empty
			// SaveNpcSubJobSectionsDoctor list itself.
			saveNpcJobController.SaveNpcSubJobSectionsDoctor.Add(new SaveNpcJobController.SaveNpcSubJobSection
			{
				Priority = this.NpcJobSubSectionsDoctor[j].Priority,
				IsOn = this.NpcJobSubSectionsDoctor[j].IsOn
			});
		}
		return saveNpcJobController;
	}

	public void StartPlayerCommandTimerServer()
	{
		// Starts the timer at the current game time with length TIME_PLAYERCOMMAND.
		this.NTTimerExpirePlayerCommand.ReInit(NTTimeManager.NTTimeGame, TIME_PLAYERCOMMAND);
	}

	public void StopPlayerCommandTimerServer()
	{
		this.NTTimerExpirePlayerCommand.ReInit(0L, 0L);
	}

	public override void StopPlayerCommandTimer()
	{
		// Only the server stops the timer, and only while
		// NpcJobManager.IS_PLAYER_COMMAND_STOP_DISABLED is false.
		if (NTSettings.IsServer() && !NpcJobManager.IS_PLAYER_COMMAND_STOP_DISABLED)
		{
			this.StopPlayerCommandTimerServer();
		}
	}

	/// <summary>
	/// Builds the byte from the current mode and applies it locally to every NPC of the same owner.
	/// It then queues the update keyed by owner ID, so the mode is shared per owner rather than per
	/// NPC.
	/// </summary>
	public void NTChangeJobSelectionType()
	{
		NTS_StateUpdateNpcJobSectionType nts_StateUpdateNpcJobSectionType = new NTS_StateUpdateNpcJobSectionType();
		nts_StateUpdateNpcJobSectionType.Value = ((this.JobSelectionType == NpcJobManager.JOB_SELECTION_TYPE.BY_IS_ON) ? (byte)1 : (byte)0);
		NpcJobController.NTChangeJobSelectionTypeStateUpdate(nts_StateUpdateNpcJobSectionType, this.Npc.NTIdentity.OwnerID);
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerNpcJobSectionType.AddStateUpdate(this.Npc.NTIdentity.OwnerID, nts_StateUpdateNpcJobSectionType);
	}

	/// <summary>
	/// Scans every NPC and updates all those whose OwnerID matches, refreshing job buttons only
	/// where a panel exists.
	/// </summary>
	public static void NTChangeJobSelectionTypeStateUpdate(NTS_StateUpdateNpcJobSectionType nts, int ownerID)
	{
		foreach (Npc npc in NpcManager.Npcs)
		{
			if (npc.NTIdentity.OwnerID == ownerID)
			{
				npc.NpcJobController.JobSelectionType = (NpcJobManager.JOB_SELECTION_TYPE)nts.Value;
				if (npc.UITopNpcSectionMainPanelScript != null)
				{
					npc.UITopNpcSectionMainPanelScript.RecheckJobButtons();
				}
			}
		}
	}

	/// <summary>
	/// Flips IsOn and sets Priority to 1 when turning on or 0 when turning off, so Priority stays 0
	/// exactly when the section is off. Dead NPCs ignore the request. The whole section snapshot is
	/// then queued, keyed by the NPC's network ID.
	/// </summary>
	public void NTChangeJobSectionIsOnIndex(int index)
	{
		if (this.Npc.NpcStatusController.IsDead())
		{
			return;
		}
		this.NpcJobSections[index].IsOn = !this.NpcJobSections[index].IsOn;
		this.NpcJobSections[index].Priority = ((!this.NpcJobSections[index].IsOn) ? (byte)0 : (byte)1);
		this.Npc.UITopNpcSectionMainPanelScript.RecheckJobButtons();
		NTS_StateUpdateNpcJobSections nts = NTS_StateUpdateNpcJobSections.ConvertFrom(this);
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerNpcJobSections.AddStateUpdate(this.Npc.NTIdentity.ID, nts);
	}

	/// <summary>
	/// Steps a section priority within 0 to 6 for steps of plus or minus 1, and derives IsOn from
	/// it. For example, priority 1 with value -1 gives 0 and IsOn false, and priority 0 with value
	/// +1 gives 1 and IsOn true.
	/// </summary>
	public void NTChangeJobSectionPriorityAtIndex(int index, int value)
	{
		if (this.Npc.NpcStatusController.IsDead())
		{
			return;
		}
		if (this.NpcJobSections[index].Priority == 0 && value < 0)
		{
			return;
		}
		if (this.NpcJobSections[index].Priority == 6 && value > 0)
		{
			return;
		}
		this.NpcJobSections[index].Priority = (byte)((int)this.NpcJobSections[index].Priority + value);
		this.NpcJobSections[index].IsOn = (this.NpcJobSections[index].Priority != 0);
		this.Npc.UITopNpcSectionMainPanelScript.RecheckJobButtons();
		NTS_StateUpdateNpcJobSections nts = NTS_StateUpdateNpcJobSections.ConvertFrom(this);
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerNpcJobSections.AddStateUpdate(this.Npc.NTIdentity.ID, nts);
	}

	/// <summary>
	/// Follows the same priority and IsOn rules as main sections but refreshes no UI. Afterwards it
	/// asks the medical manager to rebuild its build components for this owner.
	/// </summary>
	public void NTChangeJobSubSectionDoctorPriorityAtIndex(int index, int value)
	{
		if (this.Npc.NpcStatusController.IsDead())
		{
			return;
		}
		if (this.NpcJobSubSectionsDoctor[index].Priority == 0 && value < 0)
		{
			return;
		}
		if (this.NpcJobSubSectionsDoctor[index].Priority == 6 && value > 0)
		{
			return;
		}
		this.NpcJobSubSectionsDoctor[index].Priority = (byte)((int)this.NpcJobSubSectionsDoctor[index].Priority + value);
		this.NpcJobSubSectionsDoctor[index].IsOn = (this.NpcJobSubSectionsDoctor[index].Priority != 0);
		NTS_StateUpdateNpcJobSections nts_StateUpdateNpcJobSections = NTS_StateUpdateNpcJobSections.ConvertFrom(this);
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerNpcJobSections.AddStateUpdate(this.Npc.NTIdentity.ID, nts_StateUpdateNpcJobSections);
		AIMedicalManager.TryReInitBuildComponents(this.Npc.NTIdentity.OwnerID);
	}

	/// <summary>
	/// Overwrites both lists by index from a received snapshot, so each snapshot array needs at
	/// least as many entries as the matching local list.
	/// </summary>
	public void NTOnStateUpdateJobSections(NTS_StateUpdateNpcJobSections nts)
	{
		for (int i = 0; i < this.NpcJobSections.Count; i++)
		{
			this.NpcJobSections[i].Priority = nts.Priorities[i];
			this.NpcJobSections[i].IsOn = nts.IsOn[i];
		}
		for (int j = 0; j < this.NpcJobSubSectionsDoctor.Count; j++)
		{
			this.NpcJobSubSectionsDoctor[j].Priority = nts.PrioritiesSubDoctor[j];
			this.NpcJobSubSectionsDoctor[j].IsOn = nts.IsOnSubDoctor[j];
		}
		AIMedicalManager.TryReInitBuildComponents(this.Npc.NTIdentity.OwnerID);
	}

	/// <summary>
	/// Matches only the exact runtime type, so a job whose class derives from T yields null.
	/// </summary>
	public JobBase HasJobOfType<T>()
	{
		if (this.CurrentJob == null)
		{
			return null;
		}
		if (this.CurrentJob.GetType() == typeof(T))
		{
			return this.CurrentJob;
		}
		return null;
	}

	public override bool IsWFSV()
	{
		return base.IsWFSV();
	}

	public override void Unlock_ISWFSV()
	{
		base.Unlock_ISWFSV();
	}

	public override void Lock_ISWFSV(object nts)
	{
		base.Lock_ISWFSV(nts);
	}

	private void LockNTS(bool isLock)
	{
		if (this.NTS_WFSV == null)
		{
			return;
		}
	}

	/// <summary>
	/// On clients only the current job is advanced; job selection happens on the server.
	/// </summary>
	public void UpdateNpcJobControllerClient()
	{
		if (this.CurrentJob != null)
		{
			this.CurrentJob.UpdateJobClient();
		}
	}

	/// <summary>
	/// Runs once per server tick. It stops early while the scene is unloaded or the NPC is blocked,
	/// dead, immobilized or destroyed.
	/// </summary>
	public void UpdateNpcJobControllerServer()
	{
		if (!NTSettings.IS_SCENE_LOADED)
		{
			return;
		}
		if (this.Npc.NpcStatusController.IsBlockedAll())
		{
			return;
		}
		if (this.Npc.NpcStatusController.IsDead() || this.Npc.NpcStatusController.IsImmobilized() || this.Npc.NpcStatusController.IsDestroyedd())
		{
			return;
		}
		if (this.CurrentJob != null)
		{
			this.CurrentJob.UpdateJobServer();
		}
		// Status is checked again because UpdateJobServer runs in between and the NPC's state may
		// have changed during it.
		if (this.Npc.NpcStatusController.IsDead() || this.Npc.NpcStatusController.IsImmobilized() || this.Npc.NpcStatusController.IsDestroyedd())
		{
			return;
		}
		// With no current job, the mental-breakdown AI takes precedence over the regular AI.
		// Either branch returns, so CheckWantJob and SearchUpdate run for AI-controlled NPCs only
		// while they already have a job.
		if (this.CurrentJob == null && this.Npc.AIControllerMentalBreakDown != null)
		{
			this.SearchUpdateAiController(this.Npc.AIControllerMentalBreakDown);
			return;
		}
		if (this.CurrentJob == null && this.Npc.AIController != null)
		{
			this.SearchUpdateAiController(this.Npc.AIController);
			return;
		}
		// When the setting is on, NPCs of an owner hostile to the main owner skip need handling
		// and job searches here.
		if (Settings.IS_MAIN_CONTROL_HOSTILE_NPCS && AIPlayerManager.IsOwnerConnectionHostile(NTSettings.MAIN_OWNER_ID, this.Npc.NTIdentity.OwnerID))
		{
			return;
		}
		this.syncTimerInvalidWait.Update(true);
		if (!this.syncTimerInvalidWait.Check())
		{
			return;
		}
		this.CheckWantJob();
		this.SearchUpdate();
	}

	/// <summary>
	/// Shares the same cooldown as the normal search. If the AI leaves the NPC jobless and it is
	/// not destroyed, the NPC is logged and moved onto a navigable block through
	/// SetNoPathTerrainBlock.
	/// </summary>
	public void SearchUpdateAiController(AIControllerBase aiControllerBase)
	{
		this.syncTimerInvalidWait.Update(true);
		if (!this.syncTimerInvalidWait.Check())
		{
			return;
		}
		aiControllerBase.SeachNewJobForServer(this.Npc);
		if (this.CurrentJob == null && !this.Npc.NpcStatusController.IsDestroyed)
		{
			Log.Writeln(Log.WARN, "Npc cannot create any path! : " + this.Npc.CreatureControlInfo.FirstName);
			this.syncTimerInvalidWait.SetMin();
			this.SetNoPathTerrainBlock();
		}
	}

	/// <summary>
	/// Tries sources in order, each only while CurrentJob is still null: the recommendation
	/// controller, the normal job search, the free-time outside search, and then a move job. The
	/// normal and free-time searches are skipped in combat.
	/// </summary>
	public void SearchUpdate()
	{
		if (this.CurrentJob == null)
		{
			this.CreartureJobRecommendationController.TryExecute();
		}
		if (this.CurrentJob == null && !this.Npc.CreatureCombatController.IsInCombatState)
		{
			MainManager.NpcJobManager.SearchNpcJobServer(this.Npc, false);
		}
		if (this.CurrentJob == null && !this.Npc.CreatureCombatController.IsInCombatState)
		{
			MainManager.NpcJobManager.SearchNpcJobFreeTimeOutSide(this.Npc);
		}
		if (this.CurrentJob == null)
		{
			// In combat the forced move job is sent without a validity check. Otherwise an NPC
			// move job using WAITTIME_DONOTHING is sent only if valid.
			if (this.Npc.CreatureCombatController.IsInCombatState)
			{
				JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoForced(this.Npc, -1f);
				MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
			}
			else
			{
				JobSelectInfo jobSelectInfo2 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(this.Npc,0,CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING,4,(List<TerrainBlock>)null);
				if (!jobSelectInfo2.IsInvalid())
				{
					MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo2.NTS);
				}
			}
		}
		if (this.CurrentJob == null)
		{
			NTGameDebug.LogWarning("Npc cannot create any path! : " + this.Npc.CreatureControlInfo.FirstName);
			this.syncTimerInvalidWait.SetMin();
			this.SetNoPathTerrainBlock();
		}
	}

	/// <summary>
	/// Searches a cube of radius 3 around the current block and moves the NPC's current block to
	/// the first one that has a TerrainNavLevel, in list order. Nothing changes if none has one.
	/// </summary>
	private void SetNoPathTerrainBlock()
	{
		List<TerrainBlock> terrainBlocksInCubicVolume = TF.GetTerrainBlocksInCubicVolume(this.Npc.NpcMoveController.GetCurrentTerrainBlock(), 3);
		foreach (TerrainBlock terrainBlock in terrainBlocksInCubicVolume)
		{
			if (terrainBlock.TerrainNavLevel != null)
			{
				this.Npc.NpcMoveController.SetTerrainBlockCurrent(terrainBlock);
				break;
			}
		}
	}

	/// <summary>
	/// True when the NPC's item-use controller carries a priority transport item, or the current
	/// job is a zone transport of a priority item.
	/// </summary>
	private bool IsInPriorityTransportJob(Npc npc)
	{
		if (this.Npc.NpcItemUseController.IsTransportPriorityItem())
		{
			return true;
		}
		if (this.Npc.NpcJobController.CurrentJob is NpcJobTransportItemToZone && ((NpcJobTransportItemToZone)this.Npc.NpcJobController.CurrentJob).ItemContainerCollector.IsPriorityItem())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Acts only outside combat, melee, breakdown and direct hunting. It never interrupts
	/// medicating, bed-component transport, equipping, priority transport or an active player
	/// command. Food is handled first and returns whether or not a meal is found.
	/// </summary>
	private void CheckWantJob()
	{
		if (!this.Npc.CreatureCombatController.IsInCombatState && !this.Npc.CreatureCombatController.IsInMeleeCombat && !this.Npc.NpcStatusController.IsInBreakDown() && !this.Npc.CreatureCombatController.IsInHuntingDirectState)
		{
			if (this.CurrentJob is NpcJobMedicate)
			{
				return;
			}
			if (this.CurrentJob is NpcJobTransportItemToBuildComponent && ((NpcJobTransportItemToBuildComponent)this.CurrentJob).Type == NpcJobTransportItemToBuildComponent.TYPE.BUILDCOMPONENT_BED)
			{
				return;
			}
			if (this.CurrentJob is NpcJobEquip)
			{
				return;
			}
			if (this.IsInPriorityTransportJob(this.Npc))
			{
				return;
			}
			if (!this.NTTimerExpirePlayerCommand.IsFinished())
			{
				return;
			}
			CreatureJobConsume creatureJobConsume = this.Npc.NpcJobController.CurrentJob as CreatureJobConsume;
			bool flag = creatureJobConsume != null && (creatureJobConsume.Type == CreatureJobConsume.TYPE.EAT_STANDING || creatureJobConsume.Type == CreatureJobConsume.TYPE.EAT_TABLE);
			bool flag2 = this.Npc.NpcStatusController.StatusWantController.IsWantFood();
			if (!flag && flag2)
			{
				JobSelectInfo jobSelectInfo = CreatureJobConsume.SearchNpcJobServer(this.Npc);
				if (!jobSelectInfo.IsInvalid())
				{
					MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit((NTS_CreatureJobConsumeInit)jobSelectInfo.NTS);
				}
				else
				{
					NTGameDebug.LogWarning("Npc cannot find food | " + this.Npc.CreatureControlInfo.FirstName);
					this.Npc.NpcStatusController.StatusWantController.SetFoodNotFound();
				}
				return;
			}
			if (flag)
			{
				return;
			}
			// A stay or off-state job counts as asleep when it is sleep or the state tested by
			// IsSmig, and as resting when IsRest is true.
			CreatureJobStay creatureJobStay = this.Npc.NpcJobController.CurrentJob as CreatureJobStay;
			CreatureJobOffState creatureJobOffState = this.Npc.NpcJobController.CurrentJob as CreatureJobOffState;
			bool flag3 = false;
			bool flag4 = false;
			if (creatureJobStay != null)
			{
				flag3 = (creatureJobStay.IsSleep() || creatureJobStay.IsSmig());
				flag4 = creatureJobStay.IsRest();
			}
			else if (creatureJobOffState != null)
			{
				flag3 = (creatureJobOffState.IsSleep() || creatureJobOffState.IsSmig());
				flag4 = creatureJobOffState.IsRest();
			}
			bool flag5 = this.Npc.NpcStatusController.StatusWantController.IsWantSleep();
			bool flag6 = this.Npc.NpcStatusController.StatusWantController.IsWantRest();
			// Asleep but no longer wanting sleep: in a bed with rest still wanted, it switches to
			// bed rest. With rest no longer wanted, it sends a move job to get up. Outside a bed
			// while still wanting rest, nothing is sent here.
			if (flag3 && !flag5)
			{
				if (CreatureJobOffState.IsInBed(this.Npc) && flag6)
				{
					CreatureJobOffState.SendCreateJobInstantServer(this.Npc, CreatureJobOffState.TYPE.BED_REST);
				}
				else if (!flag6)
				{
					JobSelectInfo jobSelectInfo2 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(this.Npc,0,-1f,10,(List<TerrainBlock>)null);
					if (!jobSelectInfo2.IsInvalid())
					{
						MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo2.NTS);
					}
				}
			}
			// Wants sleep but is not asleep: it sleeps in place when already in a bed, otherwise
			// it searches for a sleep spot.
			if (!flag3 && flag5)
			{
				if (CreatureJobOffState.IsInBed(this.Npc))
				{
					CreatureJobOffState.SendCreateJobInstantServer(this.Npc, CreatureJobOffState.TYPE.BED_SLEEP);
				}
				else
				{
					JobSelectInfo jobSelectInfo3 = CreatureJobStay.SearchJobSleepNpc(this.Npc);
					if (!jobSelectInfo3.IsInvalid())
					{
						MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobStayInit((NTS_CreatureJobStayInit)jobSelectInfo3.NTS);
					}
				}
			}
			if (flag4 && !flag6)
			{
				JobSelectInfo jobSelectInfo4 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(this.Npc,0,-1f,10,(List<TerrainBlock>)null);
				if (!jobSelectInfo4.IsInvalid())
				{
					MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo4.NTS);
				}
			}
			// Wants rest while neither sleeping nor resting: when a doctor job must come first, or
			// no rest spot is found, the rest timer is reset instead of retrying at once.
			if (!flag3 && !flag4 && flag6)
			{
				if (NpcJobManager.CheckRestMustCreateDoctorJob(this.Npc))
				{
					this.Npc.NpcStatusController.StatusWantController.ResetRestTimer();
					return;
				}
				JobSelectInfo jobSelectInfo5 = CreatureJobStay.SearchJobRestNpc(this.Npc);
				if (!jobSelectInfo5.IsInvalid())
				{
					MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobStayInit((NTS_CreatureJobStayInit)jobSelectInfo5.NTS);
				}
				else
				{
					NTGameDebug.LogWarning("Npc cannot find rest job | " + this.Npc.CreatureControlInfo.FirstName);
					this.Npc.NpcStatusController.StatusWantController.ResetRestTimer();
				}
			}
			NpcJobBuildComponentAction npcJobBuildComponentAction = this.Npc.NpcJobController.CurrentJob as NpcJobBuildComponentAction;
			bool flag7 = npcJobBuildComponentAction != null && npcJobBuildComponentAction.Type == NpcJobBuildComponentAction.TYPE.ENTERTAINMENT;
			bool flag8 = this.Npc.NpcStatusController.StatusWantController.IsWantEntertainment();
			// An entertainment want is always marked not found first. Group AI NPCs that are not
			// already entertaining and want neither food nor sleep may then be given a free-time
			// job.
			if (flag8)
			{
				this.Npc.NpcStatusController.StatusWantController.SetEntertainmentNotFound();
				if (!flag7 && !flag2 && !flag5 && this.Npc.AIController is AIControllerNpcGroup)
				{
					AIControllerNpcGroup aicontrollerNpcGroup = this.Npc.AIController as AIControllerNpcGroup;
					bool flag9 = aicontrollerNpcGroup.CheckFreeTimeJob(this.Npc);
					if (flag9)
					{
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null when there is no current job, otherwise the job's own server validity result.
	/// </summary>
	public JobFinishReason CheckJobAlreadyValid()
	{
		if (this.CurrentJob == null)
		{
			return null;
		}
		return this.CurrentJob.CheckIfJobAlreadyValidServer();
	}

	/// <summary>
	/// Null also results when the current job's exact type differs from type, so callers cannot
	/// tell that case apart from having no job.
	/// </summary>
	public JobFinishReason CheckJobAlreadyValid(Type type)
	{
		if (this.CurrentJob == null)
		{
			return null;
		}
		if (this.CurrentJob.GetType() == type)
		{
			return this.CurrentJob.CheckIfJobAlreadyValidServer();
		}
		return null;
	}
}
