/*
 * Ties one herd-controller event to an AIControllerAnimalHerd and derives the event's lifetime,
 * timer text and display name from that controller's Type and State. AfterInit resolves the
 * controller by ID and switches it into the attack, plant-attack or nest-defend mode chosen by the
 * state it is given; DestroyBoth switches that mode off again. Each update first has the
 * controller recompute its event info and then reads that controller's failed, success and quit
 * flags. Save and Load persist only the controller ID on top of the base event data, so the
 * controller must already be registered with AIAnimalManager before Load runs.
 */
using UnityEngine;

public class AIEventAnimalAttack : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public AIControllerAnimalHerd AIController;

    /// <summary>
    /// Holds the result of the last TryGoToLocation search, which is handed back to the finder on
    /// the next call.
    /// </summary>
    private Creature creatureLastFound;

    public AIEventAnimalAttack()
    {

    }

    public void Load(SaveAIEventAnimalAttack save)
    {
        // The controller is resolved before LoadBase runs, so the base load already finds it set.
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalHerd>(save.SaveAIControllerID);
        LoadBase(save);
    }

    public SaveAIEventAnimalAttack Save()
    {
        SaveAIEventAnimalAttack save = new SaveAIEventAnimalAttack();

        // AIController must be non-null here, because only its ID is written and nothing else
        // identifies the herd.
        save.SaveAIControllerID = AIController.ID;

        SaveBase(save);

        return save;
    }

    public void AfterInit(int aiControllerID, StatusController statusControllerDamageDealer, TerrainBlock terrainBlockTarget, int maxPlants, AIControllerAnimalHerd.STATE type)
    {
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalHerd>(aiControllerID);

        // Only ATTACK, ATTACK_PLANT and DEFEND_NEST start a mode, and any other state leaves the
        // controller untouched. The damage dealer is used by the attack and defend modes, while
        // the terrain block and plant limit are used only by the plant attack.
        if (type == AIControllerAnimalHerd.STATE.ATTACK)
        {
            this.AIController.SetModeAttackAllOn(this, statusControllerDamageDealer);
        }
        else if (type == AIControllerAnimalHerd.STATE.ATTACK_PLANT)
        {
            this.AIController.SetModeAttackPlantsAllOn(this, terrainBlockTarget, maxPlants);
        }
        else if (type == AIControllerAnimalHerd.STATE.DEFEND_NEST)
        {
            this.AIController.SetModeDefendAllOn(this, statusControllerDamageDealer);
        }
    }

    public override void DestroyBoth(long timeStamp)
    {
        // The null guard lets an event whose controller could not be resolved still run the base
        // destroy.
        if (AIController != null)
        {
            AIController.SetModeAttackAllOff();
        }

        base.DestroyBoth(timeStamp);
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        // If IsWFSV() is already true, the command is ignored.
        if (IsWFSV())
        {
            return false;
        }

        COMMAND_TYPE COMMANDTYPE = (COMMAND_TYPE)type;
        // Both values that COMMAND_TYPE defines close the event. Every path returns false.
        if (COMMANDTYPE == COMMAND_TYPE.NULL || COMMANDTYPE == COMMAND_TYPE.OKAY)
        {
            Close();

            return false;
        }

        return false;
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        // The removal check runs first, so an action that arrives after the event has ended is
        // dropped instead of being passed to the base.
        if (UpdateAIEventAndCheckDestroy() != REMOVE_REASON.NULL)
        {
            return;
        }

        base.MakeOwnerTypeActionServer(ownerID, type);
    }

    public override bool IsUISlotRemovedStart()
    {
        return !IsAffectedByMainPlayer();
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        // Nest herds have no minimum-time check in this branch: they end only through the defend
        // controller's failed flag, or once an attack is running and its quit timer's Check()
        // passes.
        if (AIController.Type == AIControllerAnimalHerd.TYPE.NEST)
        {
            this.AIController.CaluclateEventDefendUpdateInfo();
            bool a = this.AIController.AICAnimalNestDefendEventController.IsEventFailed;
            if (a)
            {
                return REMOVE_REASON.SUCCESSES_WA;
            }

            if(AIController.AICAnimalNestDefendEventController.IsAttacking && AIController.AICAnimalNestDefendEventController.NTTimerQuitEvent.Check())
            {
                return REMOVE_REASON.ENDED_WA;
            }
        }
        else if (AIController.Type == AIControllerAnimalHerd.TYPE.ATTACK)
        {
            // The controller must recompute before its flags are read, or they reflect the
            // previous update. If both flags are set, failed wins and gives SUCCESSES_WA. Success
            // alone gives FAILED_WA.
            this.AIController.CaluclateEventUpdateAttackInfo();
            bool a = this.AIController.AICAnimalHerdAttackEventController.IsEventFailed;
            bool b = this.AIController.AICAnimalHerdAttackEventController.IsEventSuccess;

            if (a)
            {
                return REMOVE_REASON.SUCCESSES_WA;
            }

            if (b)
            {
                return REMOVE_REASON.FAILED_WA;
            }

            // The timeout is tested only after both outcome flags, so an outcome reached on the
            // last tick is reported instead of TIMEOUT_WA.
            if(NTTimerMinTime.IsFinished())
            {
                return REMOVE_REASON.TIMEOUT_WA;
            }
        }

        return base.UpdateAIEventAndCheckDestroy();
    }

    public override void UpdateClient()
    {
        base.UpdateClient();
    }

    public override string TimeLeft()
    {
        // While a defend or attack is actively running the text is "-". Otherwise it counts down
        // the timer that would end the event. Any type or state not handled here gives "?".
        if (AIController.Type == AIControllerAnimalHerd.TYPE.NEST)
        {
            if (AIController.AICAnimalNestDefendEventController.IsInActiveDefend)
            {
                return "-";
            }

            return NTTimeManager.ConvertToCoolMappedValue(AIController.AICAnimalNestDefendEventController.NTTimerQuitEvent.GetTimeLeftFloat());
        }
        else if (AIController.Type == AIControllerAnimalHerd.TYPE.ATTACK)
        {
            if (AIController.AICAnimalHerdAttackEventController.IsInActiveAttack)
            {
                return "-";
            }

            if (AIController.State == AIControllerAnimalHerd.STATE.ATTACK)
            {
                return NTTimeManager.ConvertToCoolMappedValue(AIController.AICAnimalHerdAttackEventController.NTTimerCheckQuitEventDirect.GetTimeLeftFloat());
            }
            else if (AIController.State == AIControllerAnimalHerd.STATE.ATTACK_PLANT)
            {
                return NTTimeManager.ConvertToCoolMappedValue(AIController.AICAnimalHerdAttackEventController.NTTimerCheckQuitEventPlants.GetTimeLeftFloat());
            }
        }

        return "?";
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        // The previous pick is passed by reference and replaced with the finder's result. The
        // method returns true only when a creature was found.
        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Creature>(AIController.Creatures, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);

        return creatureLastFound != null;
    }

    public override string GetName()
    {
        // Only nest herds append a localized level suffix to the title. Other herds use the base
        // name.
        if (AIController.Type == AIControllerAnimalHerd.TYPE.NEST)
        {
            return ItemAIEvent.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, LanguageManager.GetEntry("ui_ingame_bcmain_title_level") + " " + AIController.GetLevel());
        }

        return base.GetName();
    }
}
