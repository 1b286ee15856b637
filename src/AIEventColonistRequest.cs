/*
 * Drives an NPC group event through an AIControllerNpcGroup in one of two flows: a default
 * request, or captives fleeing. InitAfter binds the controller and either sets the group up from
 * its interaction info, or puts it into the captives-flee state. Each update has the controller
 * recompute and reads its end flags. When the minimum timer runs out, mood penalties are applied
 * to the group's NPCs. DestroyBoth runs the base destroy first and then ends the matching
 * controller state.
 */
using UnityEngine;

public class AIEventColonistRequest : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL
    }

    public enum TYPE
    {
        DEFAULT,
        CAPTIVES_FLEE
    }

    /// <summary>
    /// Chooses between the default request flow and the captives-flee flow in the update, destroy
    /// and location jump.
    /// </summary>
    public TYPE Type;
    public AIControllerNpcGroup AIController;
    private Creature creatureLastFound;

    public AIEventColonistRequest()
    {
        
    }

    public void InitAfter(int aiControllerID, TYPE type, long timeStamp)
    {
        this.Type = type;
        // The controller must be resolved before the type branch below, because both branches call
        // into it.
        this.AIController = AINpcManager.GetAIControllerAs<AIControllerNpcGroup>(aiControllerID);
        if (Type == TYPE.DEFAULT)
        {
            // The interaction info is looked up through the key stored in the group's create info,
            // so the setup depends on that group's creation data.
            AIController.SetUpFromAIEvent(this, AINpcCreateManager.GetAINpcGroupInteractionInfo(AIController.GetAIGroupCreateInfo().AINpcGroupInteractionInfoKS), timeStamp);

            //Trigger Tutorial

            if (this.ItemAIEvent.AIEventTriggerInfo.EventType == AIETAIPlayerController.EVENT_TYPE.TRADER && AIController.GetAIPlayerIDTarget() == NTSettings.MAIN_OWNER_ID)
            {
                TutorialManager.CheckTutorialSectionTriggeredByFirstTrader();
            }

            if (this.ItemAIEvent.AIEventTriggerInfo.EventType == AIETAIPlayerController.EVENT_TYPE.COLONIST_REQUEST && AIController.GetAIPlayerIDTarget() == NTSettings.MAIN_OWNER_ID)
            {
                TutorialManager.CheckTutorialSectionTriggeredByColonistRequest();
            }
        }
        else if (Type == TYPE.CAPTIVES_FLEE)
        {
            AIController.STATESET_CaptivesFlee(this);
        }
    }

    public void Load(SaveAIEventColonistRequest save)
    {
        this.Type = save.Type;
        // Type and the controller are restored before LoadBase, matching what Save writes.
        this.AIController = AINpcManager.GetAIControllerAs<AIControllerNpcGroup>(save.SaveAIControllerID);

        LoadBase(save);
    }

    public SaveAIEventColonistRequest Save()
    {
        SaveAIEventColonistRequest save = new SaveAIEventColonistRequest();

        // Here SaveBase runs before the subclass fields are filled, the reverse of most sibling
        // Save methods. The written fields do not depend on each other.
        SaveBase(save);

        save.Type = Type;
        save.SaveAIControllerID = AIController.ID;

        return save;
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        COMMAND_TYPE COMMANDTYPE = (COMMAND_TYPE)type;
        // NULL is the only command defined, so only byte 0 closes the event. The method returns
        // false either way.
        if (COMMANDTYPE == COMMAND_TYPE.NULL)
        {
            Close();

            return false;
        }

        return false;
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        // An ended event drops the action instead of forwarding it.
        if (UpdateAIEventAndCheckDestroy() != REMOVE_REASON.NULL)
        {
            return;
        }

        base.MakeOwnerTypeActionServer(ownerID, type);
    }

    public override void DestroyBoth(long timeStamp)
    {
        // The base destroy runs before the controller is updated. For the default flow, the event
        // is detached from the controller before its state is set to over.
        base.DestroyBoth(timeStamp);

        if (Type == TYPE.DEFAULT)
        {
            this.AIController.RemoveAIEvent();

            this.AIController.STATESET_Over(timeStamp);
        }
        else if (Type == TYPE.CAPTIVES_FLEE)
        {
            this.AIController.STATESET_OverCaptivesFlee();
        }
    }

    public override bool IsUISlotRemovedStart()
    {
        return !IsAffectedByMainPlayer();
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (Type == TYPE.DEFAULT)
        {
            // In both flows, a group whose event is over ends this event with FAILED_WA.
            this.AIController.CaluclateEventUpdateInfo();
            if (this.AIController.IsEventOver)
            {
                return REMOVE_REASON.FAILED_WA;
            }
        }
        else if (Type == TYPE.CAPTIVES_FLEE)
        {
            this.AIController.CaluclateEventUpdateInfo();
            if (this.AIController.IsEventOver)
            {
                return REMOVE_REASON.FAILED_WA;
            }

            // The captives-flee flow then checks its own end condition separately and ends with
            // OVER_WA.
            this.AIController.CaluclateEventCaptivesFleeUpateInfo();
            if (this.AIController.IsEventCaptivesFleeOver)
            {
                return REMOVE_REASON.OVER_WA;
            }
        }

        // Until the minimum timer expires, nothing further happens.
        if (!NTTimerMinTime.IsFinished())
        {
            return REMOVE_REASON.NULL;
        }

        // The denied-mood penalty is applied only on this timeout path. It goes to the group's
        // Npcs, and the method returns the plain TIMEOUT reason.
        MoodFunctions.AddColonistRequestDeniedMoodServer(this.AIController.Npcs, MoodFunctions.CR_DENIEDTYPEE.TIMEOUT);

        return REMOVE_REASON.TIMEOUT;
    }

    public override string TimeLeft()
    {
        return NTTimeManager.ConvertToCoolMappedValue(NTTimerMinTime.GetTimeLeftFloat());
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        // The default flow searches the group's NPCs, and the captives-flee flow searches its
        // captives. The last pick is passed back by reference in both cases.
        if (Type == TYPE.DEFAULT)
        {
            this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Npc>(AIController.Npcs, ref this.creatureLastFound);
            LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);
        }
        else
        {
            this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Npc>(AIController.GetNpcsCaptives(), ref this.creatureLastFound);
            LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);
        }

        return creatureLastFound != null;
    }
}
