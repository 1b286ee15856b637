/*
 * Wraps an AIControllerAnimalAttack in an event whose end is decided by its own minimum timer or
 * by the controller's outcome flags. InitAfter binds the controller by ID and stores the event's
 * TYPE; Load rebinds it from the saved ID. DestroyBoth tells the controller the main event is over
 * before the base destroy runs. The timer text, the location jump and the level-based name all
 * read from the same controller.
 */
using UnityEngine;

public class AIEventAnimalAttackk : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public enum TYPE
    {
        DEFAULT
    }

    public AIControllerAnimalAttack AIController;

    /// <summary>
    /// TYPE has the single value DEFAULT. Type is not saved, so after Load it keeps the enum
    /// default, which is that same value.
    /// </summary>
    public TYPE Type;

    private Creature creatureLastFound;

    public AIEventAnimalAttackk()
    {

    }

    public void InitAfter(int aiControllerID, TYPE type)
    {
        // InitAfter only binds the controller and records the type. Unlike the other animal
        // events, it starts no controller mode here.
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalAttack>(aiControllerID);
        this.Type = type;
    }

    public void Load(SaveAIEventAnimalAttackk save)
    {
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalAttack>(save.SaveAIControllerID);
        LoadBase(save);
    }

    public SaveAIEventAnimalAttackk Save()
    {
        SaveAIEventAnimalAttackk save = new SaveAIEventAnimalAttackk();

        save.SaveAIControllerID = AIController.ID;

        SaveBase(save);

        return save;
    }

    public override void DestroyBoth(long timeStamp)
    {
        if (AIController != null)
        {
            // The controller is notified before the base destroy, and only if the controller
            // resolved.
            AIController.SetOverFromMainEvent();
        }

        base.DestroyBoth(timeStamp);
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        COMMAND_TYPE COMMANDTYPE = (COMMAND_TYPE)type;
        // NULL and OKAY both close the event, and the method returns false in every case.
        if(COMMANDTYPE == COMMAND_TYPE.NULL || COMMANDTYPE == COMMAND_TYPE.OKAY)
        {
            Close();

            return false;
        }

        return false;
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        // A pending removal takes priority: the action is dropped and not forwarded.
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
        // The timeout is checked before the outcome, so an expired timer ends the event with
        // TIMEOUT_WA even if the controller has already finished.
        if (NTTimerMinTime.IsFinished())
        {
            return REMOVE_REASON.TIMEOUT_WA;
        }

        if (Type == TYPE.DEFAULT)
        {
            AIController.CaluclateEventUpdateAttackInfo();
            // The controller's failed flag is reported as SUCCESSES_WA and its success flag as
            // FAILED_WA. Failed is tested first.
            if (AIController.IsEventOverFailed)
            {
                return REMOVE_REASON.SUCCESSES_WA;
            }

            if (AIController.IsEventOverSuccess)
            {
                return REMOVE_REASON.FAILED_WA;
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
        // The countdown comes only from the minimum timer, not from any controller timer.
        return NTTimeManager.ConvertToCoolMappedValue(NTTimerMinTime.GetTimeLeftFloat());
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        // The last pick is fed back by reference, and the method returns whether a creature was
        // found.
        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Creature>(AIController.Creatures, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);

        return creatureLastFound != null;
    }

    public override string GetName()
    {
        // AIController must be resolved, since the level is read from it unconditionally.
        return ItemAIEvent.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, LanguageManager.GetEntry("ui_ingame_bcmain_title_level") + " " + AIController.GetLevel());
    }
}
