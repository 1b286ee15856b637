/*
 * A game-over notice that lasts for its minimum time. On the server, creating it schedules a
 * new-colonist event for its single owner, using the event item's MinTime.
 */
using UnityEngine;

public class AIEventGameOver : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY,
    }

    public AIEventGameOver()
    {
        
    }

    public void AfterInit(long timeStamp)
    {
        if (NTSettings.IsServer())
        {
            // This runs only on the server. The owner must have an entry in
            // AIETAIPlayerControllers.
            AIEventTriggerManager.AIETAIPlayerControllers[GetOwnerIDSingle()].TryAddNewColonistEvent(timeStamp, ItemAIEvent.MinTime);
        }
    }

    public void Load(SaveAIEventGameOver save)
    {
        LoadBase(save);
    }

    public SaveAIEventGameOver Save()
    {
        SaveAIEventGameOver save = new SaveAIEventGameOver();

        SaveBase(save);

        return save;
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        COMMAND_TYPE COMMANDTYPE = (COMMAND_TYPE)type;
        // NULL and OKAY both close the event. The method always returns false.
        if (COMMANDTYPE == COMMAND_TYPE.NULL || COMMANDTYPE == COMMAND_TYPE.OKAY)
        {
            Close();

            return false;
        }

        return false;
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        // Actions are dropped once the removal check reports a reason.
        if (UpdateAIEventAndCheckDestroy() != REMOVE_REASON.NULL)
        {
            return;
        }

        base.MakeOwnerTypeActionServer(ownerID, type);
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        // Nothing ends this event except the minimum timer.
        if (!NTTimerMinTime.IsFinished())
        {
            return REMOVE_REASON.NULL;
        }

        return REMOVE_REASON.FINISHED;
    }

    public override string TimeLeft()
    {
        return NTTimeManager.ConvertToCoolMappedValue(NTTimerMinTime.GetTimeLeftFloat());
    }
}
