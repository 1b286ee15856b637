/*
 * Runs a group of NPCs that visit or wander near a target player while an AI event is attached,
 * and chooses each NPC's next job on the server. Each member has a JOB_STATE kept in
 * AICCreatureStateController. The group-wide State and AttackType decide which JOB_STATE the
 * members get when a STATESET_ method or a network update changes the group's mode, and
 * CreateJobBasedOnState turns that per-NPC state into a concrete job. UpdateServer sums damage
 * into AICEventTriggerController each tick and acts on what it triggers: removing the event,
 * adding revenge, turning into an attack event, or spawning a captives-flee event. Save and Load
 * store members, players and config as IDs and keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AIControllerNpcGroup : AIControllerBase
{
	/// <summary>
	/// Both values lead to the same job logic in SeachNewJobForServer; only
	/// TryResetTerrainBlocksGatheringPoint checks for WANDERER.
	/// </summary>
	public enum TYPE : int
	{
        COLONIST_REQUEST,

        WANDERER
    }

    /// <summary>
    /// Group-wide phase. It is WAIT while the group stays at its location. STATESET_Over and
    /// STATESET_AttackAndTurnHostile set it to OVER. SetCRState maps WAIT to the per-NPC WAIT job
    /// and OVER to LEAVEMAP.
    /// </summary>
    public enum STATE : int
    {
        WAIT,

        OVER
    }

	/// <summary>
	/// Per-NPC state held in AICCreatureStateController. CreateJobBasedOnState branches on it, and
	/// NULL has no branch of its own, so it falls through to the default job.
	/// </summary>
	public enum JOB_STATE : int
	{
        NULL,

        GO_TO,

        WAIT,

        DEFEND,

        LEAVEMAP,

        CAPTIVE_FLEE,

        CAPTIVE_HUNT
    }

    /// <summary>
    /// The numeric order matters: NTAINpcGroupAttackStateUpdate casts a received byte straight to
    /// this enum, so 0 is NONE and 1 is DEFEND.
    /// </summary>
    public enum ATTACK_TYPE : int
    {
        NONE,

        DEFEND,

        ATTACK,

        CAPTIVES_FLEE
    }

    public AIPlayer AIPlayerThis;

	/// <summary>
	/// May be null. GetAIPlayerIDTarget then falls back to the attached event's first player.
	/// </summary>
	public AIPlayer AIPlayerTarget;

    /// <summary>
    /// Order matters. Save writes IDs in this order, and SetUpFromAIEvent pairs each index with an
    /// interaction info or treats it as a captive of the trader before it.
    /// </summary>
    public List<Npc> Npcs = new List<Npc>();

    public TYPE Type;

    public STATE State;

    public ATTACK_TYPE AttackType;

	public ItemCreature ItemNpc;

	/// <summary>
	/// -1 when no create info is set. GetAIInfo indexes the container's list with this value
	/// unchecked, so it must be a valid index whenever the container is non-null.
	/// </summary>
	public int AIInfoIndex = -1;

	/// <summary>
	/// Reseeds the network random generator in SetUpFromAIEvent and is passed to interaction
	/// creation, so the trader and captive assignment can be reproduced from it.
	/// </summary>
	public int CurrentSeed;

	public int CountTraders;

	public AINpcGroupCreateInfoContainer AINpcGroupCreateInfoContainer;

	public AICEventTriggerController AICEventTriggerController = new AICEventTriggerController();

	public AICCreatureStateController AICCreatureStateController = new AICCreatureStateController();

	public AICLocationController AICLocationController = new AICLocationController();

	public AICCombatSearchController AICCombatSearchController = new AICCombatSearchController();

	/// <summary>
	/// -1 while no AI event is attached. RemoveAIEvent resets it to -1, and the lookups keyed on it
	/// then find no event.
	/// </summary>
	public int EventID = -1;

	public bool IsEventOver;

	/// <summary>
	/// Set by CaluclateEventCaptivesFleeUpateInfo once no captive member is still alive.
	/// </summary>
	public bool IsEventCaptivesFleeOver;

    /// <summary>
    /// One buffer reused by GetNpcsCaptives and GetNpcsCaptiveAlive. Each call clears it, so a list
    /// returned earlier changes on the next call, and the CAPTIVE_HUNT branch shuffles it in place.
    /// </summary>
    private List<Npc> npcsReturn = new List<Npc>();

    /// <summary>
    /// Returns null when no container is set; otherwise returns the entry at AIInfoIndex.
    /// </summary>
    public AINpcGroupCreateInfo GetAIInfo()
    {
        if(AINpcGroupCreateInfoContainer == null)
        {
            return null;
        }

        return AINpcGroupCreateInfoContainer.AINpcGroupCreateInfos[AIInfoIndex];
    }

    public override AINpcGroupCreateInfo GetAIGroupCreateInfo()
    {
        return GetAIInfo();
    }

    /// <summary>
    /// Resolves the target in this order: the explicit target's owner, then the first player
    /// attached to the event, then -2, the same "no player" marker that Save writes.
    /// </summary>
    public override int GetAIPlayerIDTarget()
    {
        if (AIPlayerTarget != null)
        {
            return AIPlayerTarget.OwnerID;
        }

        AIEvent aiEvent = AIEventManager.GetAIEventByID(EventID);
        if (aiEvent == null)
        {
            return -2;

        }

        return aiEvent.GetFirstAttachedPlayerID();
    }

    /// <summary>
    /// Only stores references and values. The sub-controllers are not touched, and EventID stays -1
    /// until SetUpFromAIEvent attaches an event.
    /// </summary>
    public void Init(AIPlayer aiPlayerThis, AIPlayer aiPlayerTarget, ItemCreature itemNpc, TYPE type, AINpcGroupCreateInfoContainer aiInfo, int aiInfoIndex, int countTraders, int currentSeed)
	{
		AIPlayerThis = aiPlayerThis;

		AIPlayerTarget = aiPlayerTarget;

		ItemNpc = itemNpc;

		Type = type;

        AINpcGroupCreateInfoContainer = aiInfo;

        AIInfoIndex = aiInfoIndex;

		CountTraders = countTraders;

		CurrentSeed = currentSeed;
	}

	/// <summary>
	/// Stores references as keys and IDs: "null" for a missing container and -2 for a missing
	/// player. ItemNpc is dereferenced without a check, so it must be set before saving. The filled
	/// record is then passed to the Save overload.
	/// </summary>
	public SaveAIControllerNpcGroup Save()
	{
		SaveAIControllerNpcGroup save = new SaveAIControllerNpcGroup
		{
			AINpcGroupCreateInfoContainer = AINpcGroupCreateInfoContainer == null ? "null" : AINpcGroupCreateInfoContainer.KeyThis,
			AIInfoIndex = AIInfoIndex,
			AIPlayerThisID = AIPlayerThis == null ? -2 : AIPlayerThis.OwnerID,
            AIPlayerTargetID = AIPlayerTarget == null ? -2 : AIPlayerTarget.OwnerID,
            NTIdentityIdsCreatures = new int[Npcs.Count],
			ItemIDNpc = ItemNpc.PSIItem.ID,
			Type = Type,
			State = State,
			AttackType = AttackType,
			EventID = EventID,
			CountTraders = CountTraders,
			CurrentSeed = CurrentSeed,
			AICEventTriggerController = AICEventTriggerController.Save(),
			AICCreatureStateController = AICCreatureStateController.Save(),
			AICLocationController = AICLocationController.Save()
		};

		// IDs follow the order of Npcs, so Load rebuilds the list in the same order.
		for(int i = 0; i < Npcs.Count; i++)
        {
            save.NTIdentityIdsCreatures[i] = Npcs[i].NTIdentity.ID;
		}

		Save(save);

		return save;
	}

	/// <summary>
	/// Base state loads first. Saved owner IDs are remapped through NTSettings.GetLoadMappedOwnerID
	/// before the players are looked up, so the player references follow any owner remapping done
	/// by the load.
	/// </summary>
	public void Load(SaveAIControllerNpcGroup save)
    {
		base.Load(save);

		ItemNpc = ItemDataBase.GetItemByID<ItemCreature>(save.ItemIDNpc);

        AIPlayerThis = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID(save.AIPlayerThisID));

        AIPlayerTarget = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID(save.AIPlayerTargetID));

		Type = save.Type;

		State = save.State;

		AttackType = save.AttackType;

        EventID = save.EventID;

		CountTraders = save.CountTraders;

		CurrentSeed = save.CurrentSeed;

		// Resolves the create info from its key before the members are rebuilt.
		LoadAIInfo(save);
		// Members are re-linked directly rather than through AddMember, so no state entries or max
		// health are added here. Those come back when the three controllers load their own saved
		// data below.
		for(int i = 0; i < save.NTIdentityIdsCreatures.Length; i++)
        {
            Npc npc = NTIdentityManager.GetObjectAs<Npc>(save.NTIdentityIdsCreatures[i]);
			Npcs.Add(npc);
			npc.AIController = this;
		}

		AICEventTriggerController.Load(save.AICEventTriggerController);
		AICCreatureStateController.Load(save.AICCreatureStateController);
		AICLocationController.Load(save.AICLocationController);
	}

	/// <summary>
	/// When the saved index is -1, both the container and the index keep their current values.
	/// </summary>
	private void LoadAIInfo(SaveAIControllerNpcGroup save)
    {
		if(save.AIInfoIndex != -1)
		{
			AINpcGroupCreateInfoContainer = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(save.AINpcGroupCreateInfoContainer);
			AIInfoIndex = save.AIInfoIndex;
		}
	}

	/// <summary>
	/// Sets IsEventOver true only if every member is dead, and also when the group is empty. For
	/// example, with three members of which one is alive, it becomes false.
	/// </summary>
	public void CaluclateEventUpdateInfo()
	{
		bool isEventOver = true;

		foreach(Npc npc in Npcs)
        {
			if(!npc.NpcStatusController.IsDead())
			{
				isEventOver = false;
			}
		}

		IsEventOver = isEventOver;
	}

	/// <summary>
	/// The event counts as over when no member is both captive and alive. A group without captives
	/// counts as over at once.
	/// </summary>
	public void CaluclateEventCaptivesFleeUpateInfo()
	{
		bool isEventOver = true;

		foreach(Npc npc in Npcs)
		{
			if(npc.NpcStatusController.IsCaptive() && npc.NpcStatusController.IsAlive())
			{
				isEventOver = false;
			}
		}

		IsEventCaptivesFleeOver = isEventOver;
	}

    public override void SeachNewJobForServer(object referencedObject)
    {
        Npc npc = (Npc)referencedObject;

        if(Type == TYPE.COLONIST_REQUEST)
        {
            CreateJobBasedOnState(npc);
		}

		if(Type == TYPE.WANDERER)
        {
            CreateJobBasedOnState(npc);
		}
	}

	/// <summary>
	/// A new member starts in GO_TO. Its max health goes into the trigger totals, and
	/// RemoveSomething later adds the same amount as dead damage.
	/// </summary>
	public override void AddMember(object referencedobject)
    {
        Npc npc = (Npc)referencedobject;

		Npcs.Add(npc);

		AICCreatureStateController.AddEntry(npc, JOB_STATE.GO_TO);

		AICEventTriggerController.AddMaxHealth(npc.NpcStatusController.MaxHealth);
	}

	/// <summary>
	/// Trigger evaluation runs first, so a turn or removal it starts happens before this tick's
	/// combat search.
	/// </summary>
	public void UpdateServer()
    {
		UpdateTriggerControllerServer();
		AICF.UpdateCombatSearch(this);
	}

	/// <summary>
	/// Does nothing for an empty group.
	/// </summary>
	private void UpdateTriggerControllerServer()
    {
		if(Npcs.Count == 0)
        {
			return;
		}

		// Rebuilds the dealt-damage total from zero each tick, so it is the current sum of all
		// members' GetDamageDone. Members with 30 and 20 give 50, not a growing total.
		AICEventTriggerController.ResetDealedDamage();
		foreach(Npc npc in Npcs)
        {
			AICEventTriggerController.DealedDamage += npc.NpcStatusController.GetDamageDone();
		}

		List<AICEventTriggerController.AICEventTriggerInfo> triggedEvents = AICEventTriggerController.UpdateServer();

		// A pending turn-to trigger takes priority over everything in the triggered list and ends
		// this tick's processing.
		if(AICEventTriggerController.aiCEventTriggerTurnTo.IsTriggered())
        {
            TryExecuteTurnToEventServer(false);
            return;
        }

		// Handles actions in list order. TURN_TO_EVENT and SPAWN_EVENT_CAPTIVE return, so any
		// entries after them are not handled this tick.
		foreach(AICEventTriggerController.AICEventTriggerInfo ai in triggedEvents)
        {
            if (ai.TriggerAction == AICEventTriggerController.TRIGGER_ACTION.REMOVE_EVENT)
			{
				AIEventManager.NT_AIEventRemoveServer(EventID, AIEvent.REMOVE_REASON.FAILED_WA);
			}
            else if(ai.TriggerAction == AICEventTriggerController.TRIGGER_ACTION.LEAVE_WITH_REVENGE)
            {
                TryAddRevengeEventServer(ai);
            }
            else if(ai.TriggerAction == AICEventTriggerController.TRIGGER_ACTION.LEAVE_TRADER_REVENGE)
            {
                TryAddRevengeEventServer(ai);

                // Besides the revenge handling, records a CRIME trade influence of ValueAction for
                // TimeAction against the group's target player.
                AITradeManager.NT_AITradeInfluenceServer(GetAIPlayerIDTarget(), ai.ValueAction, ai.TimeAction, AITradeInfluence.TYPE.CRIME, NTTimeManager.NTTimeGame);
            }
            else if(ai.TriggerAction == AICEventTriggerController.TRIGGER_ACTION.TURN_TO_EVENT)
            {
                TryExecuteTurnToEventServer(false);
                return;
            }
            else if(ai.TriggerAction == AICEventTriggerController.TRIGGER_ACTION.SPAWN_EVENT_CAPTIVE)
            {
                // The captive spawn happens only if the probability roll and the group's
                // conditions pass, but the loop ends either way.
                bool b = CheckCaptivesFleeEventValid(ai.Probability);
                if (b)
                {
                    AIEventManager.TrySpawnAIEventCaptivesFleeServer(ai.IDAction, this);
                }

                return;
            }
		}
	}

    /// <summary>
    /// The checks run in order: random roll, group State WAIT, AttackType NONE, then at least one
    /// live captive. Each rejection is logged under the "CFE" tag.
    /// </summary>
    private bool CheckCaptivesFleeEventValid(float probability)
    {
        Log.Writeln("CFE : " + probability);

        if (!TRandom.GetRandomCheck01(probability))
        {
            Log.Writeln("CFE : not chosen");
            return false;
        }

        if (State != STATE.WAIT)
        {
            Log.Writeln("CFE : state not wait");
            return false;
        }

        if (AttackType != ATTACK_TYPE.NONE)
        {
            Log.Writeln("CFE : attack type not none");
            return false;
        }

        bool hasAlive = false;
        foreach(Npc n in Npcs)
        {
            if(n.NpcStatusController.IsCaptive() && n.NpcStatusController.IsAlive())
            {
                hasAlive = true;
            }
        }

        if (!hasAlive)
        {
            Log.Writeln("CFE : no cs");
        }

        return hasAlive;
    }

    /// <summary>
    /// Only the TO_NPC_ATTACK turn action converts the group's event into an NPC attack event; any
    /// other action does nothing here.
    /// </summary>
    public void TryExecuteTurnToEventServer(bool isInstantOpen)
    {
        if(AICEventTriggerController.aiCEventTriggerTurnTo.TurnToAction == AICEventTriggerController.TURN_TO_ACTION.TO_NPC_ATTACK)
        {
            AIEventManager.ConvertNpcGroupEventToNpcAttackEvent(this, GetAIPlayerIDTarget(), AICEventTriggerController.aiCEventTriggerTurnTo.AIEventItemID, isInstantOpen);
        }
    }

    /// <summary>
    /// Without create info it returns without removing the event. Otherwise it scans the damage
    /// dealers in order, and the first one whose AIPlayer IsPlayer triggers the revenge path and
    /// ends the method. If no dealer is a player, the event is removed plainly as FAILED_WA.
    /// </summary>
    private void TryAddRevengeEventServer(AICEventTriggerController.AICEventTriggerInfo ai)
    {
        AINpcGroupCreateInfo aiGroupInfo = GetAIInfo();
        if (aiGroupInfo == null)
        {
            return;
        }

        List<int> aiPlayerIDsDamageDealers = AICEventTriggerController.GetDamageDealers();
        foreach (int aiPlayerID in aiPlayerIDsDamageDealers)
        {
            AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(aiPlayerID);
            if (aiPlayer.IsPlayer)
            {
                AINpcGroupAttackInfo ai2 = AINpcCreateManager.GetAINpcGroupAttackInfo(aiGroupInfo.AINpcCreateAttackInfoKS);

                // -1 means no revenge event is configured. The event is still removed with the
                // revenge flag and the group still turns hostile.
                if (ai2.ItemAIEventRevenge != -1)
                {
                    ItemAIEvent itemAIEvent = AIEventManager.GetItemAIEventByID(ai2.ItemAIEventRevenge);
                    AIEventTriggerManager.TryAddAIRevengeEvent(aiPlayerID, ai2.ItemAIEventRevengeTime, ai2.ItemAIEventRevenge, itemAIEvent.AIEventTriggerInfo.EventType);
                }

                AIEventManager.NT_AIEventRemoveRevengeServer(EventID, AIEvent.REMOVE_REASON.FAILED_WA, aiPlayerID, true);

                AINpcManager.NTAINpcGroupTurnHostileServer(this);

                return;
            }
        }

        AIEventManager.NT_AIEventRemoveServer(EventID, AIEvent.REMOVE_REASON.FAILED_WA);
    }

    /// <summary>
    /// Create info is picked from the event item's group key for the given target player, and its
    /// wait times go to the location controller. Every member then gets the target as both its
    /// target and its check block, goes back to GO_TO, and gets a job issued with the start flag
    /// set.
    /// </summary>
    public void StartAfterInit(TerrainBlock terrainBlockTarget, ItemAIEvent itemAIEvent, int aiPlayerIDTarget)
    {
        AINpcGroupCreateInfoContainer aiInfo = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(itemAIEvent.AIEventCreateGroupInfo.GroupKey);
        AINpcGroupCreateInfo info = AINpcCreateManager.TryGetAINpcGroupCreateInfo(aiInfo, aiPlayerIDTarget);

        AICLocationController.TerrainBlockTarget = terrainBlockTarget;
        AICLocationController.WaitTimes = info.WaitTimes;
        AICLocationController.WaitTimesCaptive = info.WaitTimesCaptive;

        // Iterates a copy so that changes to Npcs during job creation cannot break the loop.
        List<Npc> clone = new List<Npc>(Npcs);
        foreach (Npc npc in clone)
        {
            AICCreatureStateController.SetTerrainBlockTarget(npc, terrainBlockTarget);
            AICCreatureStateController.SetTerrainBlockCheck(npc, terrainBlockTarget);
            AICCreatureStateController.ChangeState(npc, JOB_STATE.GO_TO);
            CreateJobBasedOnState(npc, true);
        }
    }

    public void SetUpFromAIEvent(AIEvent aiEvent, AINpcGroupInteractionInfo aiInfo, long timeStamp)
    {
        // Reseeds before any random use so the interaction infos created below come out the same
        // from CurrentSeed.
        TRandom.SetRandomSeedNetwork(CurrentSeed);
        AIRadioMessageManager.AIPlayerRadioMessageInfo pi = AIRadioMessageManager.IsEventCallDonw(aiEvent.ItemAIEvent.ID, GetAIPlayerIDTarget());

        EventID = aiEvent.EventID;
        List<AITradeManager.AINpcGroupFullInteractInfo> interacts = AITradeManager.CreateAINpcGroupInteractionInfos(GetAIInfo(), CountTraders, CurrentSeed, pi);

        // ci points at the last trader's interaction. countCaptives is how many following members
        // are still that trader's captives. indexOffSetForPromt counts captives skipped so far, so
        // members map to interaction index i - offset. Example: infos [A with 2 captives, B] and 5
        // members: i0 gets A, i1 and i2 are A's captives, i3 gets B (index 1), and i4 gives index
        // 2, past the list, so it gets the default dialog.
        int ci = 0;
        int countCaptives = 0;
        int indexOffSetForPromt = 0;
        for (int i = 0; i < Npcs.Count; i++)
        {
            string dialogPlayer = string.Empty;
            string dialogPlayerOther = string.Empty;

            string tradeIcon = string.Empty;
            string interactIcon = string.Empty;

            bool isKeep = false;
            bool isSearch = false;
            bool isInPrison = false;

            AINpcGroupInteractionInfo.AINpcGroupTraderInfo aiExtra = null;
            AINpcGroupQuestCreateInfo aiQuestCreateInfo = null;
            bool isNullInteractor = false;

            if (countCaptives > 0)
            {
                dialogPlayer = aiInfo.AIDialogKeyCaptive;
                dialogPlayerOther = aiInfo.AIDialogKeyCaptive;

                tradeIcon = aiInfo.TradeIconCaptive;
                interactIcon = aiInfo.InteractIconCaptive;

                // A captive inherits its trader's keep-icon flag through ci.
                isKeep = interacts[ci].AINpcTradeInfo.IsKeepIconAfterEvent;

                countCaptives--;
                indexOffSetForPromt++;
            }
            else
            {
                if (i - indexOffSetForPromt < interacts.Count)
                {
                    int index = i - indexOffSetForPromt;

                    dialogPlayer = interacts[index].AINpcTradeInfo.AIDialogKeysMainPlayer;
                    dialogPlayerOther = interacts[index].AINpcTradeInfo.AIDialogKeysOtherPlayer;

                    tradeIcon = interacts[index].AINpcTradeInfo.TradeIcon;
                    interactIcon = interacts[index].AINpcTradeInfo.InteractIcon;

                    aiExtra = interacts[index].AINpcTradeInfo;
                    isKeep = interacts[index].AINpcTradeInfo.IsKeepIconAfterEvent;
                    isSearch = interacts[index].AINpcTradeInfo.IsSearchMarketTable;
                    countCaptives += interacts[index].CountCaptives;

                    ci = index;

                    // A trader that brings captives has its barter set up with the in-prison flag.
                    if (interacts[index].CountCaptives != 0)
                    {
                        isInPrison = true;
                    }
                }
                else
                {
                    dialogPlayer = aiInfo.AIDialogKeyDefault;
                    dialogPlayerOther = aiInfo.AIDialogKeysOtherPlayer;

                    tradeIcon = string.Empty;

                    isNullInteractor = true;
                }
            }

            // Only the first member can get quests, and demo mode clears them.
            if(i == 0)
            {
                aiQuestCreateInfo = AINpcCreateManager.TryGetAIQuestCreateInfoByPlayer(aiInfo.AINpcGroupQuestCreateInfoKS.KeyInfo, aiEvent.GetOwnerIDSingle());

                if(Settings.IS_DEMOMODE)
                {
                    aiQuestCreateInfo = null;
                }
            }

            // A member is set up only when both dialog keys resolve to existing dialogs; otherwise
            // its interaction, barter and quest setup are left untouched.
            if (AIDialogManager.IsAIDialogExisting(dialogPlayer) && AIDialogManager.IsAIDialogExisting(dialogPlayerOther))
            {
                Npcs[i].NpcInteractController.SetUpAIDialog(tradeIcon, interactIcon, isKeep, dialogPlayer, dialogPlayerOther, aiEvent.GetOwnerIDs(), isNullInteractor);

                Npcs[i].NpcTradeController.SetUpBarter(aiExtra, aiEvent.GetOwnerIDSingle(), isSearch, isInPrison);

                Npcs[i].NpcQuestController.SetUpQuests(aiQuestCreateInfo, timeStamp, aiEvent.GetOwnerIDSingle());

                Npcs[i].UpdateUI();
            }
        }

        // The trigger controller is initialized from this group's own create info, but only when
        // the event item's group container exists and has entries.
        AINpcGroupCreateInfoContainer cif = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(aiEvent.ItemAIEvent.AIEventCreateGroupInfo.GroupKey);
        if (cif != null && cif.AINpcGroupCreateInfos.Count != 0)
        {
            AICEventTriggerController.Init(GetAIInfo().AINpcGroupStatusInfo);
        }

        AIRadioMessageManager.NT_AddAIEventBoth(aiEvent.ItemAIEvent.ID, GetAIPlayerIDTarget(), timeStamp);
    }

    public void RemoveAIEvent()
    {
        EventID = -1;

        foreach (Npc npc in Npcs)
        {
            npc.UpdateUI();
        }
    }

    /// <summary>
    /// Captives switch to fleeing toward the nearest border block and the other members hunt them.
    /// States change on every machine, but only the server issues jobs.
    /// </summary>
    public void STATESET_CaptivesFlee(AIEvent aiEvent)
    {
        AttackType = ATTACK_TYPE.CAPTIVES_FLEE;

        List<Npc> Npcs_Clone = new List<Npc>(Npcs);
        foreach (Npc np in Npcs_Clone)
        {
            if (np.NpcStatusController.IsCaptive())
            {
                AICCreatureStateController.ChangeState(np, JOB_STATE.CAPTIVE_FLEE);
                np.CreatureCombatController.SetFleeingCaptive(true);
                // Called only for its side effect of storing the flee block as the check block.
                TryGetTerrainBlockCaptiveFlee(np);
            }
            else
            {
                AICCreatureStateController.ChangeState(np, JOB_STATE.CAPTIVE_HUNT);
            }

            if (!NTSettings.IsServer())
            {
                continue;
            }

            CreateJobBasedOnState(np);
        }
    }

    /// <summary>
    /// Ignored once the group is OVER, so a leaving group is not sent back to waiting. Every member
    /// returns to WAIT, and captives also lose the fleeing flag.
    /// </summary>
    public void STATESET_OverCaptivesFlee()
    {
        if (State == STATE.OVER)
        {
            return;
        }

        AttackType = ATTACK_TYPE.NONE;

        List<Npc> Npcs_Clone = new List<Npc>(Npcs);
        foreach (Npc np in Npcs_Clone)
        {
            if (np.NpcStatusController.IsCaptive())
            {
                AICCreatureStateController.ChangeState(np, JOB_STATE.WAIT);
                np.CreatureCombatController.SetFleeingCaptive(false);
            }
            else
            {
                AICCreatureStateController.ChangeState(np, JOB_STATE.WAIT);
            }

            if (!NTSettings.IsServer())
            {
                continue;
            }

            CreateJobBasedOnState(np);
        }
    }

    /// <summary>
    /// Server only. Quests end as EVENT_OVER. Each member's target becomes its nearest border
    /// block, which may be null; SearchNewLeaveMapBlockIfRequired retries later when the target is
    /// null.
    /// </summary>
    public void STATESET_Over(long timeStamp)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }

        State = STATE.OVER;

        AIQuestManager.RemoveAllQuestOfAIControllerInstant(this, AIQuestManager.QUEST_FAIL_REASON.EVENT_OVER, timeStamp);

        List<Npc> Npcs_Clone = new List<Npc>(Npcs);
        foreach (Npc np in Npcs_Clone)
        {
            TerrainBlock tb = AIMF.TryGetNearestAIMapPointBorderTerrainBlock(np.NpcMoveController.GetCurrentTerrainBlock(), np.NpcMoveController.TPNL);
            AICCreatureStateController.SetTerrainBlockTarget(np, tb);
            AICCreatureStateController.SetTerrainBlockCheck(np, tb);

            SetCRState(np);

            // In DEFEND mode SetCRState keeps the member in DEFEND, and no new job is issued here.
            if (AttackType != ATTACK_TYPE.DEFEND)
            {
                CreateJobBasedOnState(np);
            }

            np.UpdateUI();
        }
    }

    /// <summary>
    /// Ignored while the group is attacking or hunting fleeing captives. Otherwise it applies the
    /// change locally and sends it on. isDefend true becomes byte 1 (DEFEND) and false becomes 0
    /// (NONE).
    /// </summary>
    public void STATESET_Defend(bool isDefend)
    {
        if (AttackType == ATTACK_TYPE.ATTACK || AttackType == ATTACK_TYPE.CAPTIVES_FLEE)
        {
            return;
        }

        NTS_AINpcGroupAttackStateUpdate args = new NTS_AINpcGroupAttackStateUpdate
        {
            AIConrollerID = ID,

            TimeStamp = NTTimeManager.NTTimeGame,
            AttackState = isDefend ? (byte)1 : (byte)0
        };

        NTAINpcGroupAttackStateUpdate(args);
        NetworkAISpawnManager.SendAINpcGroupAttackStateUpdateServer(args);
    }

    public static void NTAINpcGroupAttackStateUpdateClient(NTS_AINpcGroupAttackStateUpdate nts)
    {
        NTAINpcGroupAttackStateUpdate(nts);
    }

    /// <summary>
    /// Shared by server and client. Looks up the group by controller ID, sets AttackType, toggles
    /// combat for non-captives only, and re-derives each member's JOB_STATE; only the server then
    /// issues jobs.
    /// </summary>
    private static void NTAINpcGroupAttackStateUpdate(NTS_AINpcGroupAttackStateUpdate nts)
    {
        AIControllerNpcGroup ai = AINpcManager.GetAIControllerAs<AIControllerNpcGroup>(nts.AIConrollerID);
        if(ai == null)
        {
            return;
        }

        ai.AttackType = (AIControllerNpcGroup.ATTACK_TYPE)nts.AttackState;
        List<Npc> Npcs_Clone = new List<Npc>(ai.Npcs);

        foreach (Npc np in Npcs_Clone)
        {
            if (!np.NpcStatusController.IsCaptive())
            {
                np.CreatureCombatController.SetCombatState(ai.AttackType == AIControllerNpcGroup.ATTACK_TYPE.DEFEND);
            }

            ai.SetCRState(np);

            if (!NTSettings.IsServer())
            {
                continue;
            }

            ai.CreateJobBasedOnState(np);
        }
    }

    /// <summary>
    /// Owners are reassigned to the new AI player before the group turns hostile. Afterwards
    /// captives flee while the others leave the map in combat state, and LEAVEMAP with ATTACK makes
    /// them path through the player's base.
    /// </summary>
    public void STATESET_AttackAndTurnHostile(NTS_AINpcGroupTurnHostile nts)
    {
        AttackType = ATTACK_TYPE.ATTACK;

        State = STATE.OVER;

        AIQuestManager.RemoveAllQuestOfAIControllerInstant(this, AIQuestManager.QUEST_FAIL_REASON.EVENT_OVER, nts.TimeStamp);

        foreach (Npc n in Npcs)
        {
            MainManager.NpcManager.ReAssignNpcOwner(n, nts.AIPlayerIDNew, nts.Seed, nts.TimeStamp);
        }

        AIRelationShipManager.TurnNpcGroupHostile(Npcs, nts.TimeStamp);

        List<Npc> Npcs_Clone = new List<Npc>(Npcs);
        foreach (Npc n in Npcs_Clone)
        {
            if (n.NpcStatusController.IsCaptive())
            {
                AICCreatureStateController.ChangeState(n, JOB_STATE.CAPTIVE_FLEE);
                n.CreatureCombatController.SetFleeingCaptive(true);
                TryGetTerrainBlockCaptiveFlee(n);
            }
            else
            {
                AICCreatureStateController.ChangeState(n, JOB_STATE.LEAVEMAP);
                n.CreatureCombatController.SetCombatState(true);
            }

            if (!NTSettings.IsServer())
            {
                continue;
            }

            CreateJobBasedOnState(n);
        }
    }

    /// <summary>
    /// DEFEND overrides the group State. Otherwise WAIT maps to WAIT and anything else maps to
    /// LEAVEMAP.
    /// </summary>
    public void SetCRState(Npc npc)
    {
        if(AttackType == ATTACK_TYPE.DEFEND)
        {
            AICCreatureStateController.ChangeState(npc, JOB_STATE.DEFEND);
        }
        else
        {
            if(State == STATE.WAIT)
            {
                AICCreatureStateController.ChangeState(npc, JOB_STATE.WAIT);
            }
            else
            {
                AICCreatureStateController.ChangeState(npc, JOB_STATE.LEAVEMAP);
            }
        }
    }

    /// <summary>
    /// Server only. CR_CheckWait may first switch GO_TO to WAIT on arrival. Each branch tries its
    /// jobs in priority order and returns on the first one sent; anything that falls through gets
    /// CR_CreateDefaultJob.
    /// </summary>
    private void CreateJobBasedOnState(Npc npc, bool isStart = false)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }

        if (!AICF.AICF_IsJobSearchValid(npc))
        {
            return;
        }

        CR_CheckWait(npc);

        JOB_STATE jobState = AICCreatureStateController.GetState(npc);
        if (jobState == JOB_STATE.GO_TO)
        {
            TrySearchNewLocationPointIfRequired(npc);

            if (CheckConsumeJob(npc))
            {
                JobSelectInfo job = CreatureJobConsume.SearchNpcJobDrinking(npc);
                if (!job.IsInvalid())
                {
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit(job.NTS as NTS_CreatureJobConsumeInit);
                    return;
                }
            }

            if (AICF.AICF_TryEquipLostWeapon(npc))
            {
                return;
            }

            // Walks to the group target. Captives use the captive wait time, and the WAIT shot
            // type applies after arrival.
            JobSelectInfo job2 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTargetRadius(npc, AICLocationController.TerrainBlockTarget, (byte)CreatureJobGoToTerrainBlock.TigerShotType.WAIT, 
                npc.NpcStatusController.IsCaptive() ? AICLocationController.GetWaitTimeCaptives() : AICLocationController.GetWaitTime(), CreatureJobGoToTerrainBlock.DEFAULT_RADIUS, null);

            if (!job2.IsInvalid())
            {
                // Stores the destination the path navigator actually chose as the check block, so
                // CR_CheckWait detects arrival at that block rather than at the group target.
                AICCreatureStateController.SetTerrainBlockCheck(npc, NTS_PathNavigatorInit.ConvertToTerrainBlockTarget(job2.NTS.NTS_NpcJobNpcInit.NTS_PathNavigatorInit));

                // The ignore flag is raised only around the start-time send and lowered right
                // after, so later jobs are not affected.
                if (isStart)
                {
                    JVF.IS_IGNORE_NT_INIT = true;
                }

                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job2.NTS);

                if (isStart)
                {
                    JVF.IS_IGNORE_NT_INIT = false;
                }

                return;
            }
        }
        else if (jobState == JOB_STATE.WAIT)
        {
            TrySearchNewLocationPointIfRequired(npc);

            // Order for waiting members: captives follow a trader, then drinking, weapon recovery,
            // free-time entertainment, a market table, and finally idling near the target.
            if (CheckCaptiveWaitJob(npc))
            {
                return;
            }

            if (CheckConsumeJob(npc))
            {
                JobSelectInfo job = CreatureJobConsume.SearchNpcJobDrinking(npc);
                if (!job.IsInvalid())
                {
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit(job.NTS as NTS_CreatureJobConsumeInit);
                    return;
                }
            }

            if (AICF.AICF_TryEquipLostWeapon(npc))
            {
                return;
            }

            if (CheckFreeTimeJob(npc))
            {
                return;
            }

            if(AIAT.SearchMarketTableJobForNpc(npc, GetAIPlayerIDTarget()))
            {
                return;
            }

            JobSelectInfo job3 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTargetRadius(npc, AICLocationController.TerrainBlockTarget, (byte)CreatureJobGoToTerrainBlock.TigerShotType.NORMAL, 
                AICLocationController.GetWaitTime(), CreatureJobGoToTerrainBlock.DEFAULT_RADIUS, null);

            if (!job3.IsInvalid())
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job3.NTS);

                return;
            }
        }
        else if (jobState == JOB_STATE.DEFEND)
        {
            // Defenders stay near their current block instead of the group target.
            if (!npc.NpcStatusController.IsCaptive())
            {
                npc.CreatureCombatController.SetCombatState(true);
            }

            if (AICF.AICF_TryEquipLostWeapon(npc))
            {
                return;
            }

            JobSelectInfo job4 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTargetRadius(npc, npc.NpcMoveController.GetCurrentTerrainBlock(), (byte)CreatureJobGoToTerrainBlock.TigerShotType.NORMAL, 
                AICLocationController.GetWaitTime(), CreatureJobGoToTerrainBlock.DEFAULT_RADIUS, null);

            if (!job4.IsInvalid())
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job4.NTS);

                return;
            }
        }
        else if (jobState == JOB_STATE.CAPTIVE_FLEE)
        {
            // The border block is recomputed each time, so the flee target follows the captive's
            // current position.
            TerrainBlock tb = TryGetTerrainBlockCaptiveFlee(npc);

            JobSelectInfo job5 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTarget(npc, tb, CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, (byte)CreatureJobGoToTerrainBlock.TigerShotType.ATTACK, 
                CreatureJobGoToTerrainBlock.DEFAULT_RADIUS, null);

            if (!job5.IsInvalid())
            {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job5.NTS);

                return;
            }
        }
        else if (jobState == JOB_STATE.CAPTIVE_HUNT)
        {
            // Shuffles the live captives so hunters do not all pick the same one. Each captive
            // gets a ranged attempt, then a melee attempt, and the first success ends the search.
            List<Npc> ncps = GetNpcsCaptiveAlive();
            TRandom.ShuffleListRandom(ncps);

            foreach (Npc np in ncps)
            {
                bool b = false;

                b = AIAT.TryAttackRangeHuntDirectServer(npc, np);
                if (b)
                {
                    return;
                }

                b = AIAT.TryAttackMeleeHuntDirectServer(npc, np);

                if (b)
                {
                    return;
                }
            }
        }
        else if (jobState == JOB_STATE.LEAVEMAP)
        {
            // In attack mode the leave target may fall back to any border block, and the walk uses
            // WATCH with the ATTACK shot type.
            SearchNewLeaveMapBlockIfRequired(npc, AttackType == ATTACK_TYPE.ATTACK);

            if (AttackType == ATTACK_TYPE.ATTACK)
            {
                if (!npc.NpcStatusController.IsCaptive())
                {
                    npc.CreatureCombatController.SetCombatState(true);
                }

                JobSelectInfo job6 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTarget(npc, AICCreatureStateController.GetTerrainBlockTarget(npc), CreatureJobGoToTerrainBlock.COMMAND_TYPE.WATCH, (byte)CreatureJobGoToTerrainBlock.TigerShotType.ATTACK, 
                    CreatureJobGoToTerrainBlock.DEFAULT_RADIUS, null);

                if (!job6.IsInvalid())
                {
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job6.NTS);

                    return;
                }
                else
                {
                    // If no path job could be made, it tries a door on the way, then any build
                    // component of all players, then waits a fixed time of 5 instead of the
                    // location wait time.
                    bool isFoundDoor = AIAT.AIC_NpcGroup_TryAttackDoorOnWay(npc, AICCreatureStateController.GetTerrainBlockTarget(npc));
                    if (isFoundDoor)
                    {
                        return;
                    }

                    isFoundDoor = AIAT.AIC_All_GetBuildComponentToAttack(npc, AIPlayerManager.GetAllAIPlayerIDs());
                    if (isFoundDoor)
                    {
                        return;
                    }
     
                    CR_CreateDefaultJob(npc, 5f);
                    return;
                }
            }
            else
            {
                // A peaceful exit uses the LEAVEMAP shot type.
                JobSelectInfo job7 = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTarget(npc, AICCreatureStateController.GetTerrainBlockTarget(npc), CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL, (byte)CreatureJobGoToTerrainBlock.TigerShotType.LEAVEMAP, 
                    CreatureJobGoToTerrainBlock.DEFAULT_RADIUS, null);

                if (!job7.IsInvalid())
                {
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job7.NTS);

                    return;
                }
            }
        }

        CR_CreateDefaultJob(npc);
    }

    public override bool OnUnHatchServerZ(object removeObject)
    {
        return base.OnUnHatchServerZ(removeObject);
    }

    public override bool OnLeaveMapServerZ(object removeObject)
    {
        return base.OnLeaveMapServerZ(removeObject);
    }

    /// <summary>
    /// True when a default leave job toward the member's stored leave block was created.
    /// </summary>
    private bool DF_TryCreateLeaveMapJob(Creature creature)
    {
        if(AICF.AICF_TryCreateLeaveJobDefault(creature, AICCreatureStateController.GetTerrainBlockLeave(creature)))
        {
            return true;
        }

        return false;
    }

    private void TryResetTerrainBlockLeave(Creature creature)
    {
        AICF.AICF_TryResetTerrainBlockLeaveDefault(creature, AICCreatureStateController, AICCreatureStateController.GetTerrainBlockLeave(creature));
    }

    /// <summary>
    /// Captives follow a trader member. If several members are traders, the last one in Npcs wins;
    /// with no trader it returns false.
    /// </summary>
    private bool CheckCaptiveWaitJob(Npc npc)
    {
        if (!npc.NpcStatusController.IsCaptive())
        {
            return false;
        }

        Npc trader = null;

        foreach(Npc tmp in Npcs)
        {
            if (tmp.NpcTradeController.IsNpcTrader)
            {
                trader = tmp;
            }
        }

        if(trader == null)
        {
            return false;
        }

        JobSelectInfo job = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcTargetRadius(npc, trader.NpcMoveController.GetCurrentTerrainBlock(), (byte)CreatureJobGoToTerrainBlock.TigerShotType.FOLLOW, AICLocationController.GetWaitTimeCaptives(), CreatureJobGoToTerrainBlock.DEFAULT_RADIUS);
        if (!job.IsInvalid())
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job.NTS);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Acts only when the target block has no TerrainNavLevel. It searches for a valid map point
    /// within 10 of the current target. On success the whole group gets the new block, goes back to
    /// GO_TO, and gets new jobs.
    /// </summary>
    private void TrySearchNewLocationPointIfRequired(Npc npcSearch)
    {
        if (AICLocationController.TerrainBlockTarget == null)
        {
            return;
        }

        if (AICLocationController.TerrainBlockTarget.TerrainNavLevel != null)
        {
            return;
        }

        TerrainBlock tbNear = AIMF.GetValidAIMapPointInNear(npcSearch, AICLocationController.TerrainBlockTarget, npcSearch.NpcMoveController.TPNL, GetAIPlayerIDTarget(), 10);
        if (tbNear == null)
        {
            return;
        }

        Log.Writeln(Log.INFO, "AIControllerNpcGroup: New Location point set!" + tbNear.TerrainBlockIndex);
        AICLocationController.TerrainBlockTarget = tbNear;

        List<Npc> Npcs_Clone = new List<Npc>(Npcs);
        foreach (Npc np in Npcs_Clone)
        {
            AICCreatureStateController.SetTerrainBlockTarget(np, tbNear);
            AICCreatureStateController.SetTerrainBlockCheck(np, tbNear);
            AICCreatureStateController.ChangeState(np, JOB_STATE.GO_TO);
            CreateJobBasedOnState(np, true);
        }
    }

    /// <summary>
    /// Acts only when the member has no target yet. The fallback search with 0xFFFFFFFF in place of
    /// the member's TPNL runs only in attack mode, and a null result is stored as is.
    /// </summary>
    private void SearchNewLeaveMapBlockIfRequired(Npc npc, bool isAttack)
    {
        if (AICCreatureStateController.GetTerrainBlockTarget(npc) != null)
        {
            return;
        }

        TerrainBlock tbNear = AIMF.TryGetNearestAIMapPointBorderTerrainBlock(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL);
        if (tbNear == null && isAttack)
        {
            tbNear = AIMF.TryGetNearestAIMapPointBorderTerrainBlock(npc.NpcMoveController.GetCurrentTerrainBlock(), 0xFFFFFFFF);
        }

        AICCreatureStateController.SetTerrainBlockTarget(npc, tbNear);
        AICCreatureStateController.SetTerrainBlockCheck(npc, tbNear);
    }

    /// <summary>
    /// Stores the nearest border block as the check block and returns it; both may be null.
    /// </summary>
    private TerrainBlock TryGetTerrainBlockCaptiveFlee(Npc npc)
    {
        TerrainBlock tb = AIMF.TryGetNearestAIMapPointBorderTerrainBlock(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL);
        AICCreatureStateController.SetTerrainBlockCheck(npc, tb);
        return tb;
    }

    /// <summary>
    /// A time of -1 means use the location controller's wait time. For example, the attack fallback
    /// passes 5 and waits 5.
    /// </summary>
    private void CR_CreateDefaultJob(Npc npc, float time = -1)
    {
        JobSelectInfo job = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpcWatchCheck(npc, (byte)CreatureJobGoToTerrainBlock.TigerShotType.WAIT, time == -1 ? AICLocationController.GetWaitTime() : time, CreatureJobGoToTerrainBlock.DEFAULT_RADIUS);

        if (!job.IsInvalid())
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(job.NTS);
            return;
        }
    }

    /// <summary>
    /// False without an attached event or when RelatedSE is -1. Otherwise true when the member's
    /// poisoning value for that status effect is below TreshHold; with a threshold of 0.5, a value
    /// of 0.2 returns true.
    /// </summary>
    private bool CheckConsumeJob(Npc npc)
    {
        AIEvent aiEvent = AIEventManager.GetAIEventByID(EventID);
        if (aiEvent == null || aiEvent.ItemAIEvent.AIEventConsumeInfo.RelatedSE == -1)
        {
            return false;
        }

        float value = StatusManager.GetSEPoisoningValue(npc.NpcStatusController, aiEvent.ItemAIEvent.AIEventConsumeInfo.RelatedSE);
        return value < aiEvent.ItemAIEvent.AIEventConsumeInfo.TreshHold;
    }

    /// <summary>
    /// Only non-captive members of an attached event, and only when the current hour type is
    /// FREETIME. It tries a community room first, then free entertainment, both with 0.65.
    /// </summary>
    public bool CheckFreeTimeJob(Npc npc)
    {
        if (npc.NpcStatusController.IsCaptive())
        {
            return false;
        }

        AIEvent aiEvent = AIEventManager.GetAIEventByID(EventID);
        if (aiEvent == null)
        {
            return false;
        }

        if (npc.NpcStatusController.StatusScheduleController.GetHourTypeAtTimeStamp(NTTimeManager.NTTimeGame) != StatusScheduleController.HOUR_TYPE.FREETIME)
        {
            return false;
        }

        bool output = false;

        output = AIAT.SearchEntertainmentJobCommunityRoom(npc, GetAIPlayerIDTarget(), 0.65f);
        if (output)
        {
            return true;
        }

        output = AIAT.SearchEntertainmentJobFree(npc, GetAIPlayerIDTarget(), 0.65f);
        if (output)
        {
            return true;
        }

        return output;
    }

    /// <summary>
    /// Switches GO_TO to WAIT once the member stands on its check block.
    /// </summary>
    private void CR_CheckWait(Npc npc)
    {
        if(AICCreatureStateController.GetState(npc) != JOB_STATE.GO_TO)
        {
            return;
        }

        if(npc.NpcMoveController.GetCurrentTerrainBlock() != AICCreatureStateController.GetTerrainBlockCheck(npc))
        {
            return;
        }

        AICCreatureStateController.ChangeState(npc, JOB_STATE.WAIT);
    }

    /// <summary>
    /// Returns the shared buffer, so callers must use the result before calling either captive
    /// getter again.
    /// </summary>
    public List<Npc> GetNpcsCaptives()
    {
        npcsReturn.Clear();

        foreach(Npc n in Npcs)
        {
            if(n.NpcStatusController.IsCaptive())
            {
                npcsReturn.Add(n);
            }
        }

        return npcsReturn;
    }

    public List<Npc> GetNpcsCaptiveAlive()
    {
        npcsReturn.Clear();

        foreach (Npc n in Npcs)
        {
            if (n.NpcStatusController.IsCaptive() && n.NpcStatusController.IsAlive())
            {
                npcsReturn.Add(n);
            }
        }

        return npcsReturn;
    }

    /// <summary>
    /// The removed member's max health is added as dead damage, balancing what AddMember added, and
    /// its state entry is dropped.
    /// </summary>
    public override void RemoveSomething(object removeObject, long timeStamp)
    {
        Npc npc = (Npc)removeObject;
        Npcs.Remove(npc);

        AICEventTriggerController.AddDeadDamage(npc.NpcStatusController.MaxHealth);

        AICCreatureStateController.RemoveEntry(npc);
    }

    /// <summary>
    /// During a captives flee, damage to a captive Npc is booked under -1 so it is not credited to
    /// the dealing player; all other damage is booked under the dealer's ID.
    /// </summary>
    public override void AddDamageDealerInfoCreatue(object attackObject, int aiPlayerIDDamageDealer, float damage)
    {
        if(AttackType == ATTACK_TYPE.CAPTIVES_FLEE && attackObject is Npc)
        {
            Npc n = (attackObject as Npc);
            if(n.NpcStatusController.IsCaptive())
            {
                AICEventTriggerController.AddDamageDealerInfo(-1, damage);
                return;
            }
        }

        AICEventTriggerController.AddDamageDealerInfo(aiPlayerIDDamageDealer, damage);
    }

    public override void AddKillInfoCreatue(object attackObject, int aiPlayerIDDamageDealer)
    {
        AICEventTriggerController.AddKillInfo(aiPlayerIDDamageDealer);
    }

    /// <summary>
    /// True only for members of a group whose AttackType is CAPTIVES_FLEE; false for anything
    /// without such a group.
    /// </summary>
    public static bool IsNpcBusy(Creature creature)
    {
        AIControllerNpcGroup ai = GetController(creature);
        if(ai == null)
        {
            return false;
        }

        return ai.AttackType == ATTACK_TYPE.CAPTIVES_FLEE;
    }

    public override bool IsDestoyed()
    {
        return Npcs.Count == 0;
    }

    /// <summary>
    /// True only when every member reports server init; an empty group counts as initialized.
    /// </summary>
    public override bool IsNTInitServer()
    {
        foreach(Creature c in Npcs)
        {
            if(!c.IsNTInitServer())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Clears and refills the inherited shared list, so the returned list is reused on the next
    /// call.
    /// </summary>
    public override List<int> GetCreatureInitIDList()
    {
        creatureSpawnIdsDontForgetClearAtBegin.Clear();

        foreach (Creature c in Npcs)
        {
            creatureSpawnIdsDontForgetClearAtBegin.Add(c.NTIdentity.ID);
		}

        return creatureSpawnIdsDontForgetClearAtBegin;
    }

    /// <summary>
    /// Null when the object is not an Npc or its controller is not a group controller.
    /// </summary>
    private static AIControllerNpcGroup GetController(object referencedObject)
    {
        Npc npc = referencedObject as Npc;
        if (npc == null)
        {
            return null;
        }

        if (!(npc.AIController is AIControllerNpcGroup))
        {
            return null;
        }

        return (AIControllerNpcGroup)npc.AIController;
    }

    /// <summary>
    /// Searches for a free guest bed slot within distance of the creature, for the group's target
    /// player.
    /// </summary>
    public static BedNpcSlot TrySearchGuestBedServer(Creature creature, float distance)
    {
        AIControllerNpcGroup ai = GetController(creature);
        if (ai == null)
        {
            return null;
        }

        return AIF.SearchFreeBedNpcSlotGuest(creature as Npc, ai.GetAIPlayerIDTarget(), creature.transform.position, distance);
    }

    /// <summary>
    /// Runs only for waiting groups whose target matches the given player. The first live member
    /// that yields a gathering point decides the new target, and all members get it as target and
    /// check block. States stay as they are and no jobs are reissued here.
    /// </summary>
    public void TryResetTerrainBlocksGatheringPoint(int aiPlayerIDTarget)
    {
        if (Type != TYPE.WANDERER && Type != TYPE.WANDERER)
        {
            return;
        }

        if (State != STATE.WAIT)
        {
            return;
        }

        if (GetAIPlayerIDTarget() != aiPlayerIDTarget)
        {
            return;
        }

        TerrainBlock tb = null;
        foreach (Npc n in Npcs)
        {
            if (!n.NpcStatusController.IsAlive())
            {
                continue;
            }

            tb = AIMF.GetValidTerrainBlockGatheringPoint(n, aiPlayerIDTarget);
            if (tb != null)
            {
                break;
            }
        }

        if(tb != null)
        {
            Log.Writeln(Log.INFO, "AIControllerNpcGroup: New Location point set!" + tb.TerrainBlockIndex);
            AICLocationController.TerrainBlockTarget = tb;

            List<Npc> Npcs_Clone = new List<Npc>(Npcs);
            foreach (Npc np in Npcs_Clone)
            {
                AICCreatureStateController.SetTerrainBlockTarget(np, tb);
                AICCreatureStateController.SetTerrainBlockCheck(np, tb);
            }
        }
    }
}
