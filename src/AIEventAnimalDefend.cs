/*
 * Runs an AIControllerAnimalDefend either in a defend role or an attack role and keeps that role
 * in Type, which the other methods use to branch. AfterInitDefend and AfterInitAttack bind the
 * controller and start the matching controller routine with the given time stamp. DestroyBoth
 * stops the same routine before the base destroy. Each update checks the minimum timer first and
 * then the role's outcome flags. Both Type and the controller ID are saved, so a reload restores
 * the role and the matching stop call.
 */
using UnityEngine;

public class AIEventAnimalDefend : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public enum TYPE
    {
        DEFEND,
        ATTACK
    }

    public AIControllerAnimalDefend AIController;

    /// <summary>
    /// Selects which start, stop and outcome calls are used. It is restored from the save so
    /// DestroyBoth stops the correct routine.
    /// </summary>
    public TYPE Type;

    private Creature creatureLastFound;

    public AIEventAnimalDefend()
    {

    }

    public void Load(SaveAIEventAnimalDefend save)
    {
        // The controller and Type are restored before LoadBase, so both are set when the base load
        // runs.
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalDefend>(save.SaveAIControllerID);

        this.Type = save.Type;

        LoadBase(save);
    }

    public SaveAIEventAnimalDefend Save()
    {
        SaveAIEventAnimalDefend save = new SaveAIEventAnimalDefend();

        save.Type = Type;
        // AIController must be non-null, because its ID is the only link to the controller that
        // gets saved.
        save.SaveAIControllerID = AIController.ID;

        SaveBase(save);

        return save;
    }

    public void AfterInitDefend(int aiControllerID, long timeStamp, int aiPlayerIDTarget)
    {
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalDefend>(aiControllerID);
        Type = TYPE.DEFEND;

        // This starts the controller's defend routine tied to this event and time stamp.
        this.AIController.StartFromMainEventDefend(this, timeStamp);
    }

    public void AfterInitAttack(int aiControllerID, long timeStamp, int aiPlayerIDTarget)
    {
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalDefend>(aiControllerID);
        Type = TYPE.ATTACK;

        // Only the attack start receives the target player ID.
        this.AIController.StartFromAttackEvent(this, timeStamp, aiPlayerIDTarget);
    }

    public override void DestroyBoth(long timeStamp)
    {
        // The stop call mirrors the start call chosen by Type, and it runs before the base
        // destroy.
        if (Type == TYPE.DEFEND)
        {
            this.AIController.StopFromEventDefend();
        }
        else if (Type == TYPE.ATTACK)
        {
            this.AIController.StopFromEventAttack();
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
        // NULL and OKAY both close the event. The method never reports true.
        if (COMMANDTYPE == COMMAND_TYPE.NULL || COMMANDTYPE == COMMAND_TYPE.OKAY)
        {
            Close();

            return false;
        }

        return false;
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        // The removal check runs before forwarding, so actions on an ended event are ignored.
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
        // An expired minimum timer ends either role with TIMEOUT_WA before any outcome is read.
        if (NTTimerMinTime.IsFinished())
        {
            return REMOVE_REASON.TIMEOUT_WA;
        }

        if (Type == TYPE.DEFEND)
        {
            // In the defend role, only the failed flag can end the event early, and it maps to
            // SUCCESSES_WA.
            this.AIController.CaluclateEventUpdateDefendInfo();
            bool a = this.AIController.IsDefendEventFailed;

            if (a)
            {
                return REMOVE_REASON.SUCCESSES_WA;
            }
        }
        else if (Type == TYPE.ATTACK)
        {
            this.AIController.CaluclateEventUpdateAttackInfo();

            // In the attack role, success is tested before failure, so if both are set the result
            // is FAILED_WA. Failure alone gives SUCCESSES_WA.
            if (this.AIController.IsAttackEventSuccess)
            {
                return REMOVE_REASON.FAILED_WA;
            }

            if (this.AIController.IsAttackEventFailed)
            {
                return REMOVE_REASON.SUCCESSES_WA;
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
        // The countdown shows the minimum timer for both roles.
        return NTTimeManager.ConvertToCoolMappedValue(NTTimerMinTime.GetTimeLeftFloat());
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        // The previous result is passed back by reference. The method returns true only if a
        // creature was found.
        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Creature>(AIController.Creatures, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);

        return creatureLastFound != null;
    }

    public override string GetName()
    {
        return ItemAIEvent.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, LanguageManager.GetEntry("ui_ingame_bcmain_title_level") + " " + AIController.GetLevel());
    }
}
