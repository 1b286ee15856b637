/*
 * Represents a generic notice event whose TYPE says what it refers to: an NPC after game over,
 * reactor damage or explosion, or plain info. AfterInit overloads store the type, along with an
 * NPC or a list of build components where given. Save and Load turn those references into identity
 * IDs and back. The event finishes when every client reaches state 2 or when the minimum timer
 * expires. The location jump uses whichever reference matches the type.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIEventDefault : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY,
        REMOVE
    }

    public enum TYPE
    {
        NPC_AFTERGAMEOVER,
        REACTOR_DAMAGED,
        REACTOR_EXPLOSION,
        INFO
    }

    public TYPE Type;
    public Npc Npc;
    /// <summary>
    /// Starts empty, and Load appends to it, so calling Load on an event that already has
    /// components would keep the old entries.
    /// </summary>
    public List<BuildComponent> BuildComponents = new List<BuildComponent>();

    public AIEventDefault()
    {

    }

    public void AfterInit(TYPE type)
    {
        this.Type = type;
    }

    public void AfterInit(TYPE type, Npc npc)
    {
        this.Type = type;
        this.Npc = npc;
    }

    public void AfterInit(TYPE type, List<BuildComponent> buildComponents)
    {
        this.Type = type;
        // The passed list is stored by reference, not copied.
        this.BuildComponents = buildComponents;
    }

    public void Load(SaveAIEventDefault save)
    {
        LoadBase(save);

        this.Type = save.Type;
        // A missing NPC is saved as -1. What GetObjectAs returns for -1 depends on
        // NTIdentityManager.
        this.Npc = NTIdentityManager.GetObjectAs<Npc>(save.NTIdentityNpc);

        foreach (int i in save.BuildComponents)
        {
            this.BuildComponents.Add(NTIdentityManager.GetObjectAs<BuildComponent>(i));
        }
    }

    public SaveAIEventDefault Save()
    {
        SaveAIEventDefault save = new SaveAIEventDefault();

        SaveBase(save);

        save.Type = this.Type;
        save.NTIdentityNpc = (this.Npc == null) ? -1 : this.Npc.NTIdentity.ID;

        foreach (BuildComponent bc in this.BuildComponents)
        {
            // Every stored component must be non-null, because each one's identity ID is read.
            save.BuildComponents.Add(bc.NTIdentity.ID);
        }

        return save;
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        COMMAND_TYPE COMMANDTYPE = (COMMAND_TYPE)type;
        if (COMMANDTYPE == COMMAND_TYPE.NULL || COMMANDTYPE == COMMAND_TYPE.OKAY)
        {
            Close();

            return false;
        }
        // REMOVE is the only command that reports true. NULL and OKAY also close the event but
        // report false.
        if (COMMANDTYPE == COMMAND_TYPE.REMOVE)
        {
            Close();

            return true;
        } 

        return false;
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        if (UpdateAIEventAndCheckDestroy() != REMOVE_REASON.NULL)
        {
            return;
        }

        base.MakeOwnerTypeActionServer(ownerID, type);
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        // Once every client reports state 2 the event finishes early. Otherwise it stays until the
        // minimum timer ends, and both paths give FINISHED.
        if (AllClientsSameState(2))
        {
            return REMOVE_REASON.FINISHED;
        }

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

    public override bool IsGoToLocationVisible()
    {
        return base.IsGoToLocationVisible();
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (this.Type == TYPE.NPC_AFTERGAMEOVER)
        {
            // The reactor types jump to the first build component, so those events need a
            // non-empty list. INFO and any other type fall back to the base.
            return LogInfo.TryGoToTargetPositionFromObject(this.Npc);
        }
        else if (this.Type == TYPE.REACTOR_EXPLOSION || this.Type == TYPE.REACTOR_DAMAGED)
        {
            return LogInfo.TryGoToTargetPositionFromObject(this.BuildComponents[0]);
        }

        return base.TryGoToLocation(ownerID);
    }
}
