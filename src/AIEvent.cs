using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the events AIEventManager runs (attacks, visits, strikes, notices...). An event belongs
/// to one or more owners (the players it concerns); each owner answers it with a command byte that
/// the server stores as that owner's state, so the kinds can end once all owners agreed
/// (AllClientsSameState) or the main owner answered (CheckStateMainOwner). Its shortest life is kept
/// in NTTimerMinTime. On the client a sent command waits for the server (IsWFSV) so it is not sent
/// twice.
/// </summary>
public class AIEvent
{
    /// <summary>
    /// Why an event leaves the event list; NULL keeps it running. The _WA reasons are shown to the
    /// players with an answer (end message), the others end it silently.
    /// </summary>
    public enum REMOVE_REASON
    {
        NULL,
        FINISHED,
        ENDED,
        TIMEOUT,
        ENDED_WA,
        FAILED_WA,
        SUCCESSES_WA,
        TIMEOUT_WA,
        OVER_WA,
        TRADE_ACCEPT_WA
    }

    /// <summary>
    /// State every owner starts with: no answer given yet.
    /// </summary>
    public const byte STATE_NONE = 0;

    /// <summary>
    /// A client that sent a command waits this long for the server before it may send again.
    /// </summary>
    public const long WFSV_TIMEOUT = 5000L;

    public int EventID = -1;

    public ItemAIEvent ItemAIEvent;

    public NTTimerMinTime NTTimerMinTime = new NTTimerMinTime();

    public long TimeStampStart;

    /// <summary>
    /// Where the event happens, for events without an object to look at (ground strikes).
    /// </summary>
    public Vector3 Position = Vector3.zero;

    /// <summary>
    /// True once DestroyBoth ran.
    /// </summary>
    public bool IsDestroyed;

    /// <summary>
    /// Set on the client when the local view of the event was closed by the player.
    /// </summary>
    public bool IsClosedLocal;

    /// <summary>
    /// Set on the client when the player removed the event from his list.
    /// </summary>
    public bool IsRemovedLocal;

    protected List<int> ownerIDs = new List<int>();

    protected Dictionary<int, byte> ownerStates = new Dictionary<int, byte>();

    /// <summary>
    /// Waiting for server validation: a command of this client is on its way.
    /// </summary>
    protected bool isWFSV;

    private long timeStampWFSV;

    /// <summary>
    /// Fills the state every kind shares; the kind's own AfterInit/InitAfter runs after it. The
    /// event lasts at least the item's MinTime (seconds).
    /// </summary>
    public void InitBase(int eventID, ItemAIEvent itemAIEvent, List<int> owners, long timeStamp)
    {
        this.EventID = eventID;
        this.ItemAIEvent = itemAIEvent;
        this.TimeStampStart = timeStamp;
        this.NTTimerMinTime.ReInit(timeStamp, (long)(itemAIEvent.MinTime * 1000f));

        this.ownerIDs.Clear();
        this.ownerStates.Clear();
        foreach (int ownerID in owners)
        {
            if (!this.ownerIDs.Contains(ownerID))
            {
                this.ownerIDs.Add(ownerID);
                this.ownerStates.Add(ownerID, STATE_NONE);
            }
        }
    }

    /// <summary>
    /// Owner IDs are mapped to this session's IDs, as every saved owner ID is.
    /// </summary>
    protected void LoadBase(SaveAIEvent save)
    {
        this.EventID = save.EventID;
        this.ItemAIEvent = AIEventManager.GetItemAIEventByID(save.ItemAIEventID);
        this.TimeStampStart = save.TimeStampStart;
        this.NTTimerMinTime.ReInit(save.TimerStartTimeStamp, save.TimerMaxTime);
        this.IsDestroyed = save.IsDestroyed;

        this.ownerIDs.Clear();
        this.ownerStates.Clear();
        for (int i = 0; i < save.OwnerIDs.Count; i++)
        {
            int ownerID = NTSettings.GetLoadMappedOwnerID(save.OwnerIDs[i]);
            this.ownerIDs.Add(ownerID);
            this.ownerStates[ownerID] = i < save.OwnerStates.Count ? save.OwnerStates[i] : STATE_NONE;
        }
    }

    protected void SaveBase(SaveAIEvent save)
    {
        save.EventID = this.EventID;
        save.ItemAIEventID = this.ItemAIEvent == null ? -1 : this.ItemAIEvent.ID;
        save.TimeStampStart = this.TimeStampStart;
        save.TimerStartTimeStamp = this.NTTimerMinTime.StartTimeStamp;
        save.TimerMaxTime = this.NTTimerMinTime.MaxTime;
        save.IsDestroyed = this.IsDestroyed;

        save.OwnerIDs.Clear();
        save.OwnerStates.Clear();
        foreach (int ownerID in this.ownerIDs)
        {
            save.OwnerIDs.Add(ownerID);
            save.OwnerStates.Add(GetOwnerState(ownerID));
        }
    }

    // ---------------------------------------------------------------- owners

    public List<int> GetOwnerIDs()
    {
        return this.ownerIDs;
    }

    /// <summary>
    /// The event's first owner, for kinds that only ever have one; -1 when it has none.
    /// </summary>
    public int GetOwnerIDSingle()
    {
        return this.ownerIDs.Count == 0 ? -1 : this.ownerIDs[0];
    }

    /// <summary>
    /// First owner that is a human player; -1 when only AI players are attached.
    /// </summary>
    public int GetFirstAttachedPlayerID()
    {
        foreach (int ownerID in this.ownerIDs)
        {
            if (AIPlayerManager.IsPlayer(ownerID))
            {
                return ownerID;
            }
        }

        return -1;
    }

    public bool IsAffectedByMainPlayer()
    {
        return this.ownerIDs.Contains(NTSettings.MAIN_OWNER_ID);
    }

    public bool IsOwner(int ownerID)
    {
        return this.ownerIDs.Contains(ownerID);
    }

    public byte GetOwnerState(int ownerID)
    {
        byte state;
        return this.ownerStates.TryGetValue(ownerID, out state) ? state : STATE_NONE;
    }

    /// <summary>
    /// Stores an owner's answer, on the server when it takes the command and on the clients when
    /// the server passes it on. A state for the main owner ends the local wait for the server.
    /// </summary>
    public void SetOwnerStateBoth(int ownerID, byte state)
    {
        if (!this.ownerIDs.Contains(ownerID))
        {
            return;
        }

        this.ownerStates[ownerID] = state;

        if (ownerID == NTSettings.MAIN_OWNER_ID)
        {
            this.isWFSV = false;
        }
    }

    /// <summary>
    /// True when every owner that is a human player has answered with the given state. Events
    /// without any human owner count as agreed.
    /// </summary>
    protected bool AllClientsSameState(byte state)
    {
        foreach (int ownerID in this.ownerIDs)
        {
            if (AIPlayerManager.IsPlayer(ownerID) && GetOwnerState(ownerID) != state)
            {
                return false;
            }
        }

        return true;
    }

    protected bool CheckStateMainOwner(byte state)
    {
        return IsAffectedByMainPlayer() && GetOwnerState(NTSettings.MAIN_OWNER_ID) == state;
    }

    // ---------------------------------------------------------------- client

    /// <summary>
    /// True while a command of this client waits for the server.
    /// </summary>
    protected bool IsWFSV()
    {
        return this.isWFSV;
    }

    /// <summary>
    /// Closes the local view of the event (the event panel, when it shows it); the event keeps
    /// running.
    /// </summary>
    protected void Close()
    {
        this.IsClosedLocal = true;
        MainManager.UIManager.UIEventInfoPanelScript.CloseIfAIEventContainer(this);
    }

    /// <summary>
    /// Removes the event from the local list; the server is told by the command that follows.
    /// </summary>
    protected void Remove()
    {
        this.IsRemovedLocal = true;
        Close();
    }

    /// <summary>
    /// Decides on the client whether a pressed option goes to the server. The base sends every
    /// command once and then waits for the answer.
    /// </summary>
    public virtual bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        MarkWFSV();
        return true;
    }

    /// <summary>
    /// Starts waiting for the server after a command was sent.
    /// </summary>
    public void MarkWFSV()
    {
        this.isWFSV = true;
        this.timeStampWFSV = NTTimeManager.NTTimeAlways;
    }

    /// <summary>
    /// Events with IsNotOpeningOnClick do not open the info panel; a click moves the camera to them.
    /// </summary>
    public virtual void OnNotOpenOnClickAction()
    {
        TryGoToLocation(NTSettings.MAIN_OWNER_ID);
    }

    /// <summary>
    /// A wait for the server that got no answer ends after WFSV_TIMEOUT, so the options work again.
    /// </summary>
    public virtual void UpdateClient()
    {
        if (this.isWFSV && NTTimeManager.NTTimeAlways - this.timeStampWFSV > WFSV_TIMEOUT)
        {
            this.isWFSV = false;
        }
    }

    // ---------------------------------------------------------------- server

    /// <summary>
    /// Takes an owner's command on the server: it becomes the owner's state.
    /// </summary>
    public virtual void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        SetOwnerStateBoth(ownerID, type);
    }

    /// <summary>
    /// Checked by AIEventManager every update; anything but NULL removes the event. The base ends
    /// the event when its shortest time is over.
    /// </summary>
    public virtual REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (!NTTimerMinTime.IsFinished())
        {
            return REMOVE_REASON.NULL;
        }

        return REMOVE_REASON.FINISHED;
    }

    /// <summary>
    /// Tears the event down on server and clients alike.
    /// </summary>
    public virtual void DestroyBoth(long timeStamp)
    {
        this.IsDestroyed = true;
        this.isWFSV = false;
        Close();
    }

    // ---------------------------------------------------------------- UI

    public virtual string GetName()
    {
        return ItemAIEvent == null ? string.Empty : ItemAIEvent.Title;
    }

    public virtual string TimeLeft()
    {
        return NTTimeManager.ConvertToCoolMappedValue(NTTimerMinTime.GetTimeLeftFloat());
    }

    /// <summary>
    /// Events with end screens (end events) are special and keep the normal title colour.
    /// </summary>
    public virtual bool IsSpecialEvent()
    {
        return ItemAIEvent != null && ItemAIEvent.AIEventEndEventInfo.Titles.Count > 0;
    }

    /// <summary>
    /// Whether the slot of the event leaves the list as soon as it is shown. The base keeps it
    /// while it concerns the main player and was not removed by him.
    /// </summary>
    public virtual bool IsUISlotRemovedStart()
    {
        return this.IsRemovedLocal || !IsAffectedByMainPlayer();
    }

    /// <summary>
    /// The base has only a position to show.
    /// </summary>
    public virtual bool IsGoToLocationVisible()
    {
        return this.Position != Vector3.zero;
    }

    public virtual bool TryGoToLocation(int ownerID)
    {
        if (this.Position == Vector3.zero)
        {
            return false;
        }

        return LogInfo.TryGoToTargetPositionFromObject(this.Position);
    }
}
