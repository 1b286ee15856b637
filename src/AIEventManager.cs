using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the AI events (attacks, visits, requests, strikes, notices...). It keeps the event kinds read
/// from the event file (ItemAIEvents) and the running events (AIEvents). Only the server creates
/// and removes events: it draws the event ID, builds the event, then sends the same data to the
/// clients, which build their copy from it. An event made while the events are being updated waits
/// in AIPreEvents and joins AIEvents at the next update, so no list changes while it is walked.
/// The answers of the players go from the client (UIAIEventOwnerTypeActionClient) to the server,
/// which stores them as the owner's state and passes them on.
/// This part holds the registry, the update and the removal; the spawns of the event kinds are in
/// the other AIEventManager files.
/// </summary>
public static class AIEventManager
{
    /// <summary>
    /// Colour of an event's slot and title; the member names are the keys of the event file.
    /// </summary>
    public enum COLORTYPE
    {
        NORMAL,
        RED,
        YELLOW
    }

    public static Dictionary<int, ItemAIEvent> ItemAIEvents = new Dictionary<int, ItemAIEvent>();

    /// <summary>
    /// The running events, in the order they were made.
    /// </summary>
    public static List<AIEvent> AIEvents = new List<AIEvent>();

    /// <summary>
    /// Events made since the last update; they join AIEvents at the start of the next one.
    /// </summary>
    public static List<AIEvent> AIPreEvents = new List<AIEvent>();

    /// <summary>
    /// The ID the next event gets; only the server draws it.
    /// </summary>
    private static int eventIDNext;

    private static List<AIEvent> eventsUpdate = new List<AIEvent>();

    // ---------------------------------------------------------------- event kinds

    public static void LoadItemAIEventFromLoad(ItemAIEvent itemAIEvent)
    {
        if (ItemAIEvents.ContainsKey(itemAIEvent.ID))
        {
            Log.Writeln(Log.WARN, "AIEvent ID used twice, the later one is kept: " + itemAIEvent.ID);
        }
        ItemAIEvents[itemAIEvent.ID] = itemAIEvent;
    }

    /// <summary>
    /// Null when no event kind has the ID.
    /// </summary>
    public static ItemAIEvent GetItemAIEventByID(int id)
    {
        ItemAIEvent itemAIEvent;
        return ItemAIEvents.TryGetValue(id, out itemAIEvent) ? itemAIEvent : null;
    }

    /// <summary>
    /// The first event kind of the given schedule type; null when there is none.
    /// </summary>
    public static ItemAIEvent GetItemAIEventByEventType(AIETAIPlayerController.EVENT_TYPE eventType)
    {
        foreach (KeyValuePair<int, ItemAIEvent> kvp in ItemAIEvents)
        {
            if (kvp.Value.AIEventTriggerInfo.EventType == eventType)
            {
                return kvp.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Parses the colour key of the event file (case does not matter); an unknown or empty key
    /// gives NORMAL.
    /// </summary>
    public static COLORTYPE GetAIEventColorTypeKey(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return COLORTYPE.NORMAL;
        }

        COLORTYPE colorType;
        if (Enum.TryParse<COLORTYPE>(key.ToUpper(), out colorType) && Enum.IsDefined(typeof(COLORTYPE), colorType))
        {
            return colorType;
        }
        return COLORTYPE.NORMAL;
    }

    // ---------------------------------------------------------------- running events

    /// <summary>
    /// Looks in the running and the waiting events; null when neither holds the ID.
    /// </summary>
    public static AIEvent GetAIEventByID(int eventID)
    {
        if (eventID < 0)
        {
            return null;
        }

        foreach (AIEvent aiEvent in AIEvents)
        {
            if (aiEvent.EventID == eventID)
            {
                return aiEvent;
            }
        }
        foreach (AIEvent aiEvent in AIPreEvents)
        {
            if (aiEvent.EventID == eventID)
            {
                return aiEvent;
            }
        }
        return null;
    }

    /// <summary>
    /// How many events of the given kind concern the owner, e.g. the colonist requests still open
    /// for a player.
    /// </summary>
    public static int GetAllEventOfItemIDAndOwner(int itemAIEventID, int ownerID)
    {
        int count = 0;
        foreach (AIEvent aiEvent in AIEvents)
        {
            if (aiEvent.ItemAIEvent != null && aiEvent.ItemAIEvent.ID == itemAIEventID && aiEvent.IsOwner(ownerID))
            {
                count++;
            }
        }
        foreach (AIEvent aiEvent in AIPreEvents)
        {
            if (aiEvent.ItemAIEvent != null && aiEvent.ItemAIEvent.ID == itemAIEventID && aiEvent.IsOwner(ownerID))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// All running events of type T that concern the owner.
    /// </summary>
    public static List<T> GetAIEventsOfOwner<T>(int ownerID) where T : AIEvent
    {
        List<T> list = new List<T>();
        foreach (AIEvent aiEvent in AIEvents)
        {
            if (aiEvent is T && aiEvent.IsOwner(ownerID))
            {
                list.Add((T)aiEvent);
            }
        }
        foreach (AIEvent aiEvent in AIPreEvents)
        {
            if (aiEvent is T && aiEvent.IsOwner(ownerID))
            {
                list.Add((T)aiEvent);
            }
        }
        return list;
    }

    /// <summary>
    /// Server: draws the ID of a new event.
    /// </summary>
    private static int GetNextEventIDServer()
    {
        return eventIDNext++;
    }

    /// <summary>
    /// Fills the shared state of a new event and queues it. The clients use the ID the server drew,
    /// so both sides find the event under the same ID; on a client the counter follows the highest
    /// ID seen, in case this peer becomes the server.
    /// </summary>
    private static T AddAIEvent<T>(T aiEvent, int eventID, ItemAIEvent itemAIEvent, List<int> ownerIDs, long timeStamp) where T : AIEvent
    {
        aiEvent.InitBase(eventID, itemAIEvent, ownerIDs, timeStamp);

        if (eventID >= eventIDNext)
        {
            eventIDNext = eventID + 1;
        }

        AIPreEvents.Add(aiEvent);
        return aiEvent;
    }

    /// <summary>
    /// A loaded event runs on as it was; the next ID follows it.
    /// </summary>
    public static void LoadAIEvent(AIEvent aiEvent)
    {
        AIEvents.Add(aiEvent);
        eventIDNext = Math.Max(eventIDNext, aiEvent.EventID + 1);
    }

    private static List<int> CreateOwnerList(int ownerID)
    {
        List<int> list = new List<int>();
        list.Add(ownerID);
        return list;
    }

    private static int[] CreateOwnerArray(List<int> ownerIDs)
    {
        return ownerIDs.ToArray();
    }

    /// <summary>
    /// The waiting events join the running ones: each has started, and one that concerns the
    /// player here opens in the event panel.
    /// </summary>
    private static void MovePreEvents()
    {
        if (AIPreEvents.Count == 0)
        {
            return;
        }

        AIEvents.AddRange(AIPreEvents);
        foreach (AIEvent aiEvent in AIPreEvents)
        {
            Log.Writeln(Log.INFO, "AIEvent started: " + aiEvent.GetName() + " (" + aiEvent.ItemAIEvent.ID + ") ID " + aiEvent.EventID);
            if (!aiEvent.IsDestroyed && !aiEvent.IsUISlotRemovedStart())
            {
                MainManager.UIManager.UIEventInfoPanelScript.ReInit(aiEvent);
            }
        }
        AIPreEvents.Clear();
    }

    // ---------------------------------------------------------------- update

    /// <summary>
    /// Every event decides whether it is over; the server then removes it on all peers with the
    /// reason it gave. The lightning strikes take the overload back from their components here.
    /// </summary>
    public static void UpdateServer()
    {
        MovePreEvents();

        long timeStamp = NTTimeManager.NTTimeGame;

        eventsUpdate.Clear();
        eventsUpdate.AddRange(AIEvents);
        foreach (AIEvent aiEvent in eventsUpdate)
        {
            if (aiEvent.IsDestroyed)
            {
                continue;
            }

            UpdateLightingStrike(aiEvent, timeStamp);

            AIEvent.REMOVE_REASON removeReason = aiEvent.UpdateAIEventAndCheckDestroy();
            if (removeReason != AIEvent.REMOVE_REASON.NULL)
            {
                NT_AIEventRemoveServer(aiEvent.EventID, removeReason);
            }
        }
        eventsUpdate.Clear();

        AIEvents.RemoveAll(x => x.IsDestroyed);
    }

    public static void UpdateClient()
    {
        MovePreEvents();

        long timeStamp = NTTimeManager.NTTimeGame;
        foreach (AIEvent aiEvent in AIEvents)
        {
            if (!aiEvent.IsDestroyed)
            {
                UpdateLightingStrike(aiEvent, timeStamp);
                aiEvent.UpdateClient();
            }
        }

        AIEvents.RemoveAll(x => x.IsDestroyed);
    }

    /// <summary>
    /// Leaves the event kinds; the running events end without messages.
    /// </summary>
    public static void DestroyAll()
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        MovePreEvents();
        foreach (AIEvent aiEvent in AIEvents)
        {
            if (!aiEvent.IsDestroyed)
            {
                aiEvent.DestroyBoth(timeStamp);
            }
        }
        AIEvents.Clear();
        AIPreEvents.Clear();
        eventIDNext = 0;
    }

    // ---------------------------------------------------------------- remove

    public static void NT_AIEventRemoveServer(int eventID, AIEvent.REMOVE_REASON removeReason)
    {
        NT_AIEventRemoveRevengeServer(eventID, removeReason, -1, false);
    }

    /// <summary>
    /// Removes the event on every peer. aiPlayerIDLogMsg names the AI player the end message is
    /// about (-1 none); isLogMsgRevenge tells the players that this player will come back.
    /// </summary>
    public static void NT_AIEventRemoveRevengeServer(int eventID, AIEvent.REMOVE_REASON removeReason, int aiPlayerIDLogMsg, bool isLogMsgRevenge)
    {
        AIEvent aiEvent = GetAIEventByID(eventID);
        if (aiEvent == null || aiEvent.IsDestroyed)
        {
            return;
        }

        NTS_AIEventRemove nts = new NTS_AIEventRemove
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            OwnerID = aiEvent.GetOwnerIDSingle(),
            EventID = eventID,
            ReasonID = (byte)removeReason,
            AIPlayerIDLogMsg = aiPlayerIDLogMsg,
            IsLogMsgRevenge = isLogMsgRevenge
        };

        NT_AIEventRemove(nts);
        NetworkAIEventManager.SendAIEventRemoveServer(nts);
    }

    public static void NT_AIEventRemoveClient(NTS_AIEventRemove nts)
    {
        NT_AIEventRemove(nts);
    }

    private static void NT_AIEventRemove(NTS_AIEventRemove nts)
    {
        AIEvent aiEvent = GetAIEventByID(nts.EventID);
        // A packet for an event this peer never got or already removed does nothing.
        if (aiEvent == null || aiEvent.IsDestroyed)
        {
            return;
        }

        aiEvent.DestroyBoth(nts.TimeStamp);
        AIPreEvents.Remove(aiEvent);
        MainManager.UIManager.UIEventInfoPanelScript.CloseIfAIEventContainer(aiEvent);

        AIEvent.REMOVE_REASON removeReason = (AIEvent.REMOVE_REASON)nts.ReasonID;
        if (IsRemoveReasonWithAnswer(removeReason) && aiEvent.IsAffectedByMainPlayer())
        {
            LogInfo.AddMsg(CreateRemoveMsg(aiEvent, removeReason, nts.AIPlayerIDLogMsg, nts.IsLogMsgRevenge));
        }
    }

    /// <summary>
    /// The _WA reasons are shown to the players with an end message.
    /// </summary>
    private static bool IsRemoveReasonWithAnswer(AIEvent.REMOVE_REASON removeReason)
    {
        return removeReason == AIEvent.REMOVE_REASON.ENDED_WA
            || removeReason == AIEvent.REMOVE_REASON.FAILED_WA
            || removeReason == AIEvent.REMOVE_REASON.SUCCESSES_WA
            || removeReason == AIEvent.REMOVE_REASON.TIMEOUT_WA
            || removeReason == AIEvent.REMOVE_REASON.OVER_WA
            || removeReason == AIEvent.REMOVE_REASON.TRADE_ACCEPT_WA;
    }

    private static string CreateRemoveMsg(AIEvent aiEvent, AIEvent.REMOVE_REASON removeReason, int aiPlayerIDLogMsg, bool isLogMsgRevenge)
    {
        string msg = aiEvent.GetName() + ": " + LanguageManager.GetEntry("ui_ingame_logmsg_aievent_" + removeReason.ToString().ToLower());

        AIPlayer aiPlayer = aiPlayerIDLogMsg < 0 ? null : AIPlayerManager.GetAIPlayer(aiPlayerIDLogMsg);
        if (aiPlayer != null && isLogMsgRevenge)
        {
            msg += " " + LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_logmsg_aievent_revenge"), new string[] { aiPlayer.Title });
        }
        return msg;
    }

    // ---------------------------------------------------------------- owner answers

    /// <summary>
    /// A player pressed an option of an event: when the event lets the command through it goes to
    /// the server.
    /// </summary>
    public static void UIAIEventOwnerTypeActionClient(AIEvent aiEvent, byte type)
    {
        if (aiEvent == null || aiEvent.IsDestroyed)
        {
            return;
        }

        if (!aiEvent.CheckOwnerTypeActionClientDirect(type))
        {
            return;
        }

        NTS_AIEventOwnerTypeAction nts = new NTS_AIEventOwnerTypeAction
        {
            EventID = aiEvent.EventID,
            Type = type
        };
        NetworkAIEventManager.SendAIEventOwnerTypeActionFromClient(nts);
    }

    /// <summary>
    /// Server: the command of the owner becomes his state and is passed on to the clients.
    /// </summary>
    public static void AIEventOwnerTypeActionFromClientServer(NTS_AIEventOwnerTypeAction nts, int aiPlayerID)
    {
        AIEvent aiEvent = GetAIEventByID(nts.EventID);
        if (aiEvent == null || aiEvent.IsDestroyed || !aiEvent.IsOwner(aiPlayerID))
        {
            return;
        }

        aiEvent.MakeOwnerTypeActionServer(aiPlayerID, nts.Type);
        NetworkAIEventManager.SendAIEventOwnerTypeActionFromServer(nts, aiPlayerID);
    }

    public static void AIEventOwnerTypeActionFromServerClient(NTS_AIEventOwnerTypeAction nts, int aiPlayerID)
    {
        AIEvent aiEvent = GetAIEventByID(nts.EventID);
        if (aiEvent == null || aiEvent.IsDestroyed)
        {
            return;
        }

        aiEvent.SetOwnerStateBoth(aiPlayerID, nts.Type);
    }

    // ---------------------------------------------------------------- find

    /// <summary>
    /// Steps through the living creatures of a list: returns the one after creatureLastFound (the
    /// first when it is not in the list), skipping dead and destroyed ones, and keeps it in
    /// creatureLastFound. Null when none lives.
    /// </summary>
    public static Creature FindRightCreatureAttack<T>(List<T> creatures, ref Creature creatureLastFound) where T : Creature
    {
        if (creatures == null || creatures.Count == 0)
        {
            creatureLastFound = null;
            return null;
        }

        int indexLast = -1;
        if (creatureLastFound != null)
        {
            for (int i = 0; i < creatures.Count; i++)
            {
                if (creatures[i] == creatureLastFound)
                {
                    indexLast = i;
                    break;
                }
            }
        }

        for (int step = 1; step <= creatures.Count; step++)
        {
            T creature = creatures[(indexLast + step) % creatures.Count];
            if (IsCreatureValid(creature))
            {
                creatureLastFound = creature;
                return creature;
            }
        }

        creatureLastFound = null;
        return null;
    }

    private static bool IsCreatureValid(Creature creature)
    {
        if (creature == null)
        {
            return false;
        }

        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        return statusController != null && !statusController.IsDestroyed && !statusController.IsDead();
    }

    /// <summary>
    /// Steps through the standing components of a list like FindRightCreatureAttack.
    /// </summary>
    public static BuildComponent FindRightBuildComponent<T>(List<T> buildComponents, ref BuildComponent buildComponentLastFound) where T : BuildComponent
    {
        if (buildComponents == null || buildComponents.Count == 0)
        {
            buildComponentLastFound = null;
            return null;
        }

        int indexLast = -1;
        if (buildComponentLastFound != null)
        {
            for (int i = 0; i < buildComponents.Count; i++)
            {
                if (buildComponents[i] == buildComponentLastFound)
                {
                    indexLast = i;
                    break;
                }
            }
        }

        for (int step = 1; step <= buildComponents.Count; step++)
        {
            T buildComponent = buildComponents[(indexLast + step) % buildComponents.Count];
            if (buildComponent != null && !buildComponent.BuildComponentStatusController.IsDestroyed)
            {
                buildComponentLastFound = buildComponent;
                return buildComponent;
            }
        }

        buildComponentLastFound = null;
        return null;
    }

    /// <summary>
    /// Event kinds the schedule and the commands spawn by ID.
    /// </summary>
    public const int ITEMID_COLONIST_REQUEST = 5;
    public const int ITEMID_COLONIST_BREAKDOWN = 6;
    public const int ITEMID_ENEMY_ATTACK = 27;
    public const int ITEMID_ENEMY_ATTACK_DIRECT = 40;
    public const int ITEMID_WANDERER = 30;
    public const int ITEMID_WANDERER_DEFAULT = 32;
    public const int ITEMID_TRADERS_DEFAULT = 44;

    /// <summary>
    /// The AI player raids come from, and the one a group that turns hostile joins.
    /// </summary>
    public const int AIPLAYERID_HOSTILE = 103;

    // ---------------------------------------------------------------- npc groups

    public static bool TrySpawnAIEventColonistRequestServer(int aiPlayerIDTarget)
    {
        return TrySpawnAIEventNpcGroupServer(aiPlayerIDTarget, ITEMID_COLONIST_REQUEST, AIControllerNpcGroup.TYPE.COLONIST_REQUEST);
    }

    /// <summary>
    /// A group of wanderers (or traders, by the event kind) comes to the player.
    /// </summary>
    public static bool TrySpawnAIEventWandererServer(int aiPlayerIDTarget, int itemAIEventID = ITEMID_WANDERER)
    {
        return TrySpawnAIEventNpcGroupServer(aiPlayerIDTarget, itemAIEventID, AIControllerNpcGroup.TYPE.WANDERER);
    }

    public static bool TrySpawnAIEventWandererDefaultServer(int aiPlayerIDTarget)
    {
        return TrySpawnAIEventWandererServer(aiPlayerIDTarget, ITEMID_WANDERER_DEFAULT);
    }

    public static bool TrySpawnAIEventTradersDefaultServer(int aiPlayerIDTarget)
    {
        return TrySpawnAIEventWandererServer(aiPlayerIDTarget, ITEMID_TRADERS_DEFAULT);
    }

    /// <summary>
    /// Spawns the npc group of the event kind and the visit event that talks for it.
    /// </summary>
    private static bool TrySpawnAIEventNpcGroupServer(int aiPlayerIDTarget, int itemAIEventID, AIControllerNpcGroup.TYPE type)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(itemAIEventID);
        if (itemAIEvent == null || AIPlayerManager.GetAIPlayer(aiPlayerIDTarget) == null)
        {
            Log.Writeln(Log.ATTSTS, "AIEvent or player not existing | Was not able to spawn npc group: " + itemAIEventID);
            return false;
        }

        if (Settings.IS_DEMOMODE && itemAIEvent.AIEventTriggerInfo.IsLockedByDemo)
        {
            return false;
        }

        int aiPlayerIDThis = GetAIPlayerIDVisitor(aiPlayerIDTarget);
        if (aiPlayerIDThis < 0)
        {
            Log.Writeln(Log.ATTSTS, "No npc player | Was not able to spawn npc group: " + itemAIEventID);
            return false;
        }

        AIControllerBase aiController = AINpcManager.NTTrySendAISpawnNpcGroupServer(aiPlayerIDThis, aiPlayerIDTarget, type, itemAIEventID);
        if (aiController == null)
        {
            return false;
        }

        NTS_AIEventColonistRequest nts = new NTS_AIEventColonistRequest
        {
            EventID = GetNextEventIDServer(),
            EventItemID = itemAIEventID,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)AIEventColonistRequest.TYPE.DEFAULT,
            AIControllerID = aiController.ID,
            OwnerID = aiPlayerIDTarget
        };
        NT_AIEventColonistRequest(nts);
        NetworkAIEventManager.SendAIEventColonistRequestServer(nts);
        return true;
    }

    /// <summary>
    /// The captives of a group run away: the group's visit turns into a flee event.
    /// </summary>
    public static bool TrySpawnAIEventCaptivesFleeServer(int itemAIEventID, AIControllerNpcGroup aiController)
    {
        if (aiController == null || GetItemAIEventByID(itemAIEventID) == null)
        {
            return false;
        }

        NTS_AIEventColonistRequest nts = new NTS_AIEventColonistRequest
        {
            EventID = GetNextEventIDServer(),
            EventItemID = itemAIEventID,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)AIEventColonistRequest.TYPE.CAPTIVES_FLEE,
            AIControllerID = aiController.ID,
            OwnerID = aiController.GetAIPlayerIDTarget()
        };
        NT_AIEventColonistRequest(nts);
        NetworkAIEventManager.SendAIEventColonistRequestServer(nts);
        return true;
    }

    public static void NT_AIEventColonistRequestClient(NTS_AIEventColonistRequest nts)
    {
        NT_AIEventColonistRequest(nts);
    }

    private static void NT_AIEventColonistRequest(NTS_AIEventColonistRequest nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(nts.EventItemID);
        if (itemAIEvent == null || AINpcManager.GetAIControllerAs<AIControllerNpcGroup>(nts.AIControllerID) == null)
        {
            return;
        }

        AIEventColonistRequest aiEvent = AddAIEvent(new AIEventColonistRequest(), nts.EventID, itemAIEvent, CreateOwnerList(nts.OwnerID), nts.TimeStamp);
        aiEvent.InitAfter(nts.AIControllerID, (AIEventColonistRequest.TYPE)nts.Type, nts.TimeStamp);
    }

    /// <summary>
    /// The npc player that sends visitors to the target: the first that is not hostile to it,
    /// else any npc player; -1 when there is none.
    /// </summary>
    private static int GetAIPlayerIDVisitor(int aiPlayerIDTarget)
    {
        int fallback = -1;
        foreach (KeyValuePair<int, AIPlayer> kvp in AIPlayerManager.AIPlayers)
        {
            AIPlayer aiPlayer = kvp.Value;
            if (!aiPlayer.IsNpcPlayer || aiPlayer.IsPlayer)
            {
                continue;
            }

            if (!AIPlayerManager.IsOwnerConnectionHostile(aiPlayer.OwnerID, aiPlayerIDTarget))
            {
                return aiPlayer.OwnerID;
            }

            if (fallback < 0)
            {
                fallback = aiPlayer.OwnerID;
            }
        }
        return fallback;
    }

    // ---------------------------------------------------------------- raids

    /// <summary>
    /// A raid of aiPlayerIDThis on the target that gathers first. equipmentPoints 0 lets the raid
    /// match the target's equipment.
    /// </summary>
    public static bool AddAIEventEnemyAttackPrepare(int aiPlayerIDThis, int equipmentPoints, int aiPlayerIDTarget, int itemAIEventID)
    {
        return TryAddAIEventEnemyAttackServer(aiPlayerIDThis, equipmentPoints, aiPlayerIDTarget, itemAIEventID, -1f, false);
    }

    /// <summary>
    /// A raid that attacks as soon as it is there.
    /// </summary>
    public static bool AddAIEventEnemyAttackDirect(int aiPlayerIDThis, int equipmentPoints, int aiPlayerIDTarget, int itemAIEventID)
    {
        return TryAddAIEventEnemyAttackServer(aiPlayerIDThis, equipmentPoints, aiPlayerIDTarget, itemAIEventID, -1f, true);
    }

    /// <summary>
    /// Command: an event kind that attacks at once goes direct, the others gather first.
    /// </summary>
    public static bool TrySpawnAIEventEnemyAttackPrepareFromCommand(int aiPlayerIDTarget, int equipmentPoints, int aiPlayerIDThis, int itemAIEventID)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(itemAIEventID);
        bool isDirect = itemAIEvent != null && itemAIEvent.AIEventTriggerInfo.IsTriggerDirectAttack;
        return TryAddAIEventEnemyAttackServer(aiPlayerIDThis, equipmentPoints, aiPlayerIDTarget, itemAIEventID, -1f, isDirect);
    }

    /// <summary>
    /// Command: a raid of the hostile player; with a delay (seconds) above 0 it gathers that long
    /// first.
    /// </summary>
    public static bool TrySpawnAIEventEnemyAttackDirectFromCommand(int aiPlayerIDTarget, int equipmentPoints, int timeDelay, int itemAIEventID)
    {
        if (timeDelay > 0)
        {
            return TryAddAIEventEnemyAttackServer(AIPLAYERID_HOSTILE, equipmentPoints, aiPlayerIDTarget, itemAIEventID, timeDelay, false);
        }
        return TryAddAIEventEnemyAttackServer(AIPLAYERID_HOSTILE, equipmentPoints, aiPlayerIDTarget, itemAIEventID, -1f, true);
    }

    /// <summary>
    /// Spawns the raiders and the event: a preparation that lasts timePrepare seconds (below 0: the
    /// prepare time of the group's attack info), or the attack itself when isDirect.
    /// </summary>
    private static bool TryAddAIEventEnemyAttackServer(int aiPlayerIDThis, int equipmentPoints, int aiPlayerIDTarget, int itemAIEventID, float timePrepare, bool isDirect)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(itemAIEventID);
        if (itemAIEvent == null || AIPlayerManager.GetAIPlayer(aiPlayerIDThis) == null || AIPlayerManager.GetAIPlayer(aiPlayerIDTarget) == null)
        {
            Log.Writeln(Log.ATTSTS, "AIEvent or player not existing | Was not able to spawn npc attack: " + itemAIEventID);
            return false;
        }

        AIIS aiis = new AIIS();
        aiis.EquipmentPoints = equipmentPoints;
        aiis.Time = timePrepare;

        AIControllerNpcAttack aiController = AINpcManager.NTTrySendAISpawnNpcAttackFromGroupServer(aiPlayerIDThis, aiPlayerIDTarget, itemAIEventID, aiis);
        if (aiController == null)
        {
            return false;
        }

        List<int> ownerIDs = CreateOwnerList(aiPlayerIDTarget);
        if (isDirect)
        {
            SendAIEventEnemyAttackServer(itemAIEvent, aiController, ownerIDs, true, new int[0]);
            return true;
        }

        NTS_AIEventEnemyAttackPrepare nts = new NTS_AIEventEnemyAttackPrepare
        {
            EventID = GetNextEventIDServer(),
            ItemEventID = itemAIEventID,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)aiController.PrepareType,
            AIControllerID = aiController.ID,
            OwnerIDs = CreateOwnerArray(ownerIDs),
            Time = timePrepare >= 0f ? timePrepare : GetPrepareTime(aiController)
        };
        NT_AIEventEnemyAttackPrepare(nts);
        NetworkAIEventManager.SendAIEventEnemyAttackPrepareServer(nts);
        return true;
    }

    /// <summary>
    /// Seconds the raiders gather, by the prepare type of their attack info.
    /// </summary>
    private static float GetPrepareTime(AIControllerNpcAttack aiController)
    {
        AINpcGroupCreateInfo aiInfo = aiController.GetAIGroupCreateInfo();
        AINpcGroupAttackInfo attackInfo = aiInfo == null ? null : AINpcCreateManager.GetAINpcGroupAttackInfo(aiInfo.AINpcCreateAttackInfoKS);
        if (attackInfo == null)
        {
            return 0f;
        }

        return aiController.PrepareType == AIControllerNpcAttack.PREPARE_TYPE.SIEGE ? attackInfo.PrepareTimeSiege : attackInfo.PrepareTimeDefault;
    }

    public static void NT_AIEventEnemyAttackPrepareClient(NTS_AIEventEnemyAttackPrepare nts)
    {
        NT_AIEventEnemyAttackPrepare(nts);
    }

    private static void NT_AIEventEnemyAttackPrepare(NTS_AIEventEnemyAttackPrepare nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(nts.ItemEventID);
        if (itemAIEvent == null || AINpcManager.GetAIControllerAs<AIControllerNpcAttack>(nts.AIControllerID) == null)
        {
            return;
        }

        AIEventEnemyAttackPrepare aiEvent = AddAIEvent(new AIEventEnemyAttackPrepare(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        aiEvent.AfterInit(nts.AIControllerID, nts.Time, nts.TimeStamp);
    }

    /// <summary>
    /// The preparation is over: the attack of the same raiders starts for the same owners. Returns
    /// the ID of the attack event (-1 when the raiders are gone).
    /// </summary>
    public static int SpawnAIEventEnemyAttack(AIEventEnemyAttackPrepare aiEventPrepare)
    {
        if (aiEventPrepare.AIController == null)
        {
            return -1;
        }

        return SendAIEventEnemyAttackServer(aiEventPrepare.ItemAIEvent, aiEventPrepare.AIController, aiEventPrepare.GetOwnerIDs(), false, new int[0]);
    }

    /// <summary>
    /// A visiting group turns on the target: it becomes raiders of the hostile player, its visit
    /// ends and the attack event starts. With isInstantOpen the target's event panel opens at once.
    /// </summary>
    public static int ConvertNpcGroupEventToNpcAttackEvent(AIControllerNpcGroup aiControllerGroup, int aiPlayerIDTarget, int itemAIEventID, bool isInstantOpen)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(itemAIEventID);
        if (aiControllerGroup == null || itemAIEvent == null)
        {
            return -1;
        }

        int eventIDGroup = aiControllerGroup.EventID;

        AIControllerNpcAttack aiController = AINpcManager.NTTrySendAISpawnNpcAttackFromGroupServer(aiControllerGroup, AIPLAYERID_HOSTILE, aiPlayerIDTarget, itemAIEventID);
        if (aiController == null)
        {
            return -1;
        }

        NT_AIEventRemoveServer(eventIDGroup, AIEvent.REMOVE_REASON.ENDED);

        int[] openInstant = isInstantOpen ? new int[] { aiPlayerIDTarget } : new int[0];
        return SendAIEventEnemyAttackServer(itemAIEvent, aiController, CreateOwnerList(aiPlayerIDTarget), false, openInstant);
    }

    private static int SendAIEventEnemyAttackServer(ItemAIEvent itemAIEvent, AIControllerNpcAttack aiController, List<int> ownerIDs, bool isDirect, int[] isOpenInstantPlayers)
    {
        NTS_AIEventEnemyAttack nts = new NTS_AIEventEnemyAttack
        {
            EventID = GetNextEventIDServer(),
            ItemEventID = itemAIEvent.ID,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)aiController.AttackType,
            AIControllerID = aiController.ID,
            OwnerIDs = CreateOwnerArray(ownerIDs),
            IsDirect = isDirect,
            IsOpenInstantPlayers = isOpenInstantPlayers
        };
        NT_AIEventEnemyAttack(nts);
        NetworkAIEventManager.SendAIEventEnemyAttackServer(nts);
        return nts.EventID;
    }

    public static void NT_AIEventEnemyAttackClient(NTS_AIEventEnemyAttack nts)
    {
        NT_AIEventEnemyAttack(nts);
    }

    private static void NT_AIEventEnemyAttack(NTS_AIEventEnemyAttack nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(nts.ItemEventID);
        if (itemAIEvent == null || AINpcManager.GetAIControllerAs<AIControllerNpcAttack>(nts.AIControllerID) == null)
        {
            return;
        }

        AIEventEnemyAttack aiEvent = AddAIEvent(new AIEventEnemyAttack(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        aiEvent.AfterInit(nts.AIControllerID, itemAIEvent.MinTime, nts.TimeStamp);
    }

    /// <summary>
    /// Ends the raids under way and the ones still preparing, on the server.
    /// </summary>
    public static void TryStopAttackEvents()
    {
        if (!NTSettings.IsServer())
        {
            return;
        }

        MovePreEvents();
        List<AIEvent> events = new List<AIEvent>(AIEvents);
        foreach (AIEvent aiEvent in events)
        {
            if (aiEvent is AIEventEnemyAttack || aiEvent is AIEventEnemyAttackPrepare)
            {
                NT_AIEventRemoveServer(aiEvent.EventID, AIEvent.REMOVE_REASON.ENDED);
            }
        }
    }

    // ---------------------------------------------------------------- break-downs

    /// <summary>
    /// Command: the colonist breaks down. breakDownIndex picks the entry of his player's break-down
    /// table (below 0: drawn by chance); severity scales the chances (0 leaves them).
    /// </summary>
    public static bool TrySpawnAIEventColonistBreakDownServerFromCommand(Npc npc, int breakDownIndex, float severity)
    {
        if (npc == null || npc.NpcStatusController.IsDead() || npc.AIControllerMentalBreakDown != null)
        {
            return false;
        }

        AIPlayerMentalBreakDownInfo.AIPlayerMentalBreakDownProbability probability = GetBreakDownProbability(npc, breakDownIndex, severity);
        if (probability == null)
        {
            Log.Writeln(Log.INFO, "No break-down for this colonist");
            return false;
        }

        // A fight needs a partner, which a command does not name.
        if (AIControllerNpcBreakDown.IsTypeBreakDownRS(probability.Type))
        {
            return false;
        }

        NTS_AIEventColonistBreakDown nts = new NTS_AIEventColonistBreakDown
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)probability.Type,
            NTIdentityIDNpc = npc.NTIdentity.ID,
            OwnerID = npc.NTIdentity.OwnerID,
            Time = probability.AIEventTime,
            ReferencedIDs = new int[0]
        };
        NT_AIEventColonistBreakDown(nts);
        NetworkAIEventManager.SendAIEventColonistBreakDownServer(nts);
        return true;
    }

    /// <summary>
    /// The break-down table of the colonist's player for its current tech (the last that fits).
    /// </summary>
    private static AIPlayerMentalBreakDownInfo.AIPlayerMentalBreakDownProbability GetBreakDownProbability(Npc npc, int breakDownIndex, float severity)
    {
        AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(npc.NTIdentity.OwnerID);
        AIPlayerMentalBreakDownInfoFull infoFull;
        if (aiPlayer == null || !AIPlayerManager.AIPlayerMentalBreakDownInfosFull.TryGetValue(aiPlayer.AIPlayerMentalBreakDownInfoKS.KeyInfo, out infoFull))
        {
            return null;
        }

        AIPlayerMentalBreakDownInfo info = null;
        foreach (AIPlayerMentalBreakDownInfo i in infoFull.AIPlayerMentalBreakDownInfos)
        {
            if (AIPlayerManager.IsAITechKeyValid(aiPlayer, i.AITechKey))
            {
                info = i;
            }
        }
        if (info == null || info.AIPlayerMentalBreakDownProbabilitys.Count == 0)
        {
            return null;
        }

        if (breakDownIndex >= 0)
        {
            return breakDownIndex < info.AIPlayerMentalBreakDownProbabilitys.Count ? info.AIPlayerMentalBreakDownProbabilitys[breakDownIndex] : null;
        }

        float factor = severity <= 0f ? 1f : severity;
        TChance.Clear();
        foreach (AIPlayerMentalBreakDownInfo.AIPlayerMentalBreakDownProbability p in info.AIPlayerMentalBreakDownProbabilitys)
        {
            TChance.AddTProbability(p, AIDifficultyManager.GetDMProbability(p.Probability, p.ProbabilityDMU, p.ProbabilityDMD, factor));
        }
        TChance.Calculate();
        if (TChance.IsEmpty())
        {
            return null;
        }
        return TChance.GetWithProbability() as AIPlayerMentalBreakDownInfo.AIPlayerMentalBreakDownProbability;
    }

    public static void NT_AIEventColonistBreakDownClient(NTS_AIEventColonistBreakDown nts)
    {
        NT_AIEventColonistBreakDown(nts);
    }

    /// <summary>
    /// Both sides give the colonist the break-down controller and make the event.
    /// </summary>
    private static void NT_AIEventColonistBreakDown(NTS_AIEventColonistBreakDown nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_COLONIST_BREAKDOWN);
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
        if (itemAIEvent == null || npc == null)
        {
            return;
        }

        List<int> referencedIDs = nts.ReferencedIDs == null ? new List<int>() : new List<int>(nts.ReferencedIDs);
        AINpcManager.CreateNpcBreakDown(npc, (AIControllerNpcBreakDown.TYPE)nts.Type, referencedIDs);

        AIEventColonistBreakDown aiEvent = AddAIEvent(new AIEventColonistBreakDown(), nts.EventID, itemAIEvent, CreateOwnerList(nts.OwnerID), nts.TimeStamp);
        aiEvent.AfterInit(npc, nts.Time, nts.TimeStamp);
    }

    // ---------------------------------------------------------------- game over

    /// <summary>
    /// The player lost his last colonist: the game over event starts (once), and with it the wait
    /// for a new colonist.
    /// </summary>
    public static bool TryAddAIEventGamOverServer(int ownerID)
    {
        if (!AIPlayerManager.IsPlayer(ownerID) || NpcManager.GetAllAliveNpcsOfOwner(ownerID).Count > 0)
        {
            return false;
        }

        if (GetAIEventsOfOwner<AIEventGameOver>(ownerID).Count > 0)
        {
            return false;
        }

        if (GetItemAIEventByEventType(AIETAIPlayerController.EVENT_TYPE.NEW_COLONIST) == null)
        {
            return false;
        }

        NTS_AIEventGameOver nts = new NTS_AIEventGameOver
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = 0,
            OwnerID = ownerID
        };
        NT_AIEventGameOver(nts);
        NetworkAIEventManager.SendAIEventGameOverServer(nts);
        return true;
    }

    public static void NT_AIEventGameOverClient(NTS_AIEventGameOver nts)
    {
        NT_AIEventGameOver(nts);
    }

    private static void NT_AIEventGameOver(NTS_AIEventGameOver nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByEventType(AIETAIPlayerController.EVENT_TYPE.NEW_COLONIST);
        if (itemAIEvent == null)
        {
            return;
        }

        AIEventGameOver aiEvent = AddAIEvent(new AIEventGameOver(), nts.EventID, itemAIEvent, CreateOwnerList(nts.OwnerID), nts.TimeStamp);
        aiEvent.AfterInit(nts.TimeStamp);
    }

    /// <summary>
    /// The wait after the game over is over: a new colonist comes to the player, unless he got one
    /// in the meantime.
    /// </summary>
    public static bool TryAddAIEventGamOverNewColonist(int ownerID)
    {
        if (NpcManager.GetAllAliveNpcsOfOwner(ownerID).Count > 0)
        {
            return false;
        }

        Npc npc = AINpcManager.NTTrySendAIGameOverSpawnNpServer(ownerID, AINpcManager.SPAWN_TYPE.NEW_MEMBER);
        return npc != null;
    }

    // ---------------------------------------------------------------- end event

    /// <summary>
    /// Event kind of the end event, which follows a player's space program.
    /// </summary>
    public const int ITEMID_ENDEVENT = 70;

    /// <summary>
    /// Server: the owner's space program was built; his end event starts (once).
    /// </summary>
    public static bool TryAddAIEventEndEventServer(int ownerID)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ENDEVENT);
        if (itemAIEvent == null || GetAIEventsOfOwner<AIEventEndEvent>(ownerID).Count > 0)
        {
            return false;
        }

        long timeStamp = NTTimeManager.NTTimeGame;
        AddAIEvent(new AIEventEndEvent(), GetNextEventIDServer(), itemAIEvent, CreateOwnerList(ownerID), timeStamp).AfterInit(timeStamp);
        return true;
    }

    // ---------------------------------------------------------------- interactions

    /// <summary>
    /// Event kind of a colonist's talk with a trader at a market table.
    /// </summary>
    public const int ITEMID_INTERACTION = 45;

    /// <summary>
    /// Event kind of a colonist's talk with a visitor: the visitor's dialog in the event panel.
    /// </summary>
    public const int ITEMID_INTERACTION_TALK = 47;

    private static ItemAIEvent GetItemAIEventInteraction(byte type)
    {
        return GetItemAIEventByID(type == (byte)CreatureJobInteract.TYPE.TALK ? ITEMID_INTERACTION_TALK : ITEMID_INTERACTION);
    }

    /// <summary>
    /// Server: the colonist reached the trader or the visitor (type, the talk job's); the talk's
    /// event on all peers. -1 without the kind.
    /// </summary>
    public static int TryAddAIEventInteractionServer(Npc npcInteractor, Npc npcTarget, CreatureJobInteract.TYPE type)
    {
        if (GetItemAIEventInteraction((byte)type) == null)
        {
            return -1;
        }

        NTS_AIEventInteraction nts = new NTS_AIEventInteraction
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)type,
            OwnerID = npcInteractor.NTIdentity.OwnerID,
            NTIdentityNpcInteractor = npcInteractor.NTIdentity.ID,
            NTIdentityNpcTarget = npcTarget.NTIdentity.ID
        };
        NT_AIEventInteraction(nts);
        NetworkAIEventManager.SendAIEventInteractionServer(nts);
        return nts.EventID;
    }

    public static void NT_AIEventInteractionClient(NTS_AIEventInteraction nts)
    {
        NT_AIEventInteraction(nts);
    }

    private static void NT_AIEventInteraction(NTS_AIEventInteraction nts)
    {
        AIEventInteraction aiEvent = AddAIEvent(new AIEventInteraction(), nts.EventID, GetItemAIEventInteraction(nts.Type), CreateOwnerList(nts.OwnerID), nts.TimeStamp);
        aiEvent.AfterInit(NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityNpcInteractor), NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityNpcTarget));
    }

    /// <summary>
    /// The talk ended: its event goes away.
    /// </summary>
    public static bool TryRemoveAIEventInteractionServer(int eventID)
    {
        AIEvent aiEvent = GetAIEventByID(eventID);
        if (!(aiEvent is AIEventInteraction) || aiEvent.IsDestroyed)
        {
            return false;
        }

        NT_AIEventRemoveServer(eventID, AIEvent.REMOVE_REASON.ENDED);
        return true;
    }

    /// <summary>
    /// An answer of the player in a dialog goes to the server, once.
    /// </summary>
    public static void UIAIEventInteractionActionClient(int eventID, byte actionType, int actionValue, byte type)
    {
        AIEvent aiEvent = GetAIEventByID(eventID);
        if (!(aiEvent is AIEventInteraction) || aiEvent.IsDestroyed)
        {
            return;
        }

        if (!aiEvent.CheckOwnerTypeActionClientDirect(type))
        {
            return;
        }

        NTS_AIEventInteractionAction nts = new NTS_AIEventInteractionAction
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            OwnerID = NTSettings.MAIN_OWNER_ID,
            EventID = eventID,
            Type = type,
            ActionType = actionType,
            ActionValue = actionValue
        };
        NetworkAIEventManager.SendAIEventInteractionActionFromClient(nts);
    }

    /// <summary>
    /// Server: the answer becomes the owner's state of the talk and goes on to the clients.
    /// </summary>
    public static void AIEventInteractionActionFromClientServer(NTS_AIEventInteractionAction nts, int aiPlayerID)
    {
        AIEvent aiEvent = GetAIEventByID(nts.EventID);
        nts.OwnerID = aiPlayerID;
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        nts.IsInvalid = !(aiEvent is AIEventInteraction) || aiEvent.IsDestroyed || !aiEvent.IsOwner(aiPlayerID);

        if (!nts.IsInvalid)
        {
            // A visitor recruited in the talk joins the player as a new colonist.
            if (nts.ActionType == (byte)AIDialogManager.ACTION_TYPE.RECRUIT)
            {
                AIEventInteraction aiEventInteraction = (AIEventInteraction)aiEvent;
                AINpcManager.NT_AIReAssignNpcsOwnerServer(aiEventInteraction.NpcInteractor, new List<Npc> { aiEventInteraction.NpcTarget }, aiPlayerID, AINpcManager.ASSIGN_TYPE.NEW_MEMBER);
            }
            // A quest the visitor offers is taken by the player: the quest's event starts for it.
            NpcQuestController npcQuestController = ((AIEventInteraction)aiEvent).NpcTarget.NpcQuestController;
            if (nts.ActionType == (byte)AIDialogManager.ACTION_TYPE.QUEST && npcQuestController.IsHaveQuest())
            {
                AddAIEventQuestServer(AIEventQuest.TYPE.QUEST, ITEMID_QUEST, CreateOwnerList(aiPlayerID), npcQuestController.NpcQuestOptions[0].AIQuestControllerID, -1);
            }
            aiEvent.MakeOwnerTypeActionServer(aiPlayerID, nts.Type);
        }
        NetworkAIEventManager.SendAIEventInteractionActionFromServer(nts);
    }

    public static void AIEventInteractionActionFromServerClient(NTS_AIEventInteractionAction nts)
    {
        AIEvent aiEvent = GetAIEventByID(nts.EventID);
        if (aiEvent == null || aiEvent.IsDestroyed)
        {
            return;
        }

        if (nts.IsInvalid)
        {
            // The answer was refused: the player may answer again.
            if (nts.OwnerID == NTSettings.MAIN_OWNER_ID && !nts.NotChangeWFSV)
            {
                aiEvent.SetOwnerStateBoth(nts.OwnerID, aiEvent.GetOwnerState(nts.OwnerID));
            }
            return;
        }

        aiEvent.SetOwnerStateBoth(nts.OwnerID, nts.Type);
    }

    /// <summary>
    /// Event kinds of the strikes (the short circuit is kind 4, as the command uses it).
    /// </summary>
    public const int ITEMID_LIGHTINGSTRIKE = 3;
    public const int ITEMID_SHORTCIRCUIT = 4;

    /// <summary>
    /// A strike on a component: it and the components of its power system are hit.
    /// </summary>
    public static bool TryAddAIEventLightingStrikeComponentServer(BuildComponent buildComponent, AIEventLightingStrike.TYPE type, int itemAIEventID)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(itemAIEventID);
        if (buildComponent == null || itemAIEvent == null || buildComponent.BuildComponentStatusController.IsDestroyed)
        {
            return false;
        }

        List<BuildComponent> buildComponents = CreateBuildComponentsOfPowerSystem(buildComponent, itemAIEvent.AIEventLightningStrikeInfo.MaxBuildComponnts);
        return TryAddAIEventLightingStrikeServer(type, itemAIEvent, buildComponent.transform.position, buildComponents);
    }

    /// <summary>
    /// A strike into the ground that hits nothing; the players are shown where it was.
    /// </summary>
    public static bool TryAddAIEventLightingStrikeGroundServer(Vector3 position)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_LIGHTINGSTRIKE);
        if (itemAIEvent == null)
        {
            return false;
        }

        return TryAddAIEventLightingStrikeServer(AIEventLightingStrike.TYPE.GROUND, itemAIEvent, position, new List<BuildComponent>());
    }

    private static bool TryAddAIEventLightingStrikeServer(AIEventLightingStrike.TYPE type, ItemAIEvent itemAIEvent, Vector3 position, List<BuildComponent> buildComponents)
    {
        ItemAIEvent.AIEventLightningStrikeInfoX info = itemAIEvent.AIEventLightningStrikeInfo;
        List<NTS_AIEventBuildComponentElectricalDamageInfo> damageInfos = new List<NTS_AIEventBuildComponentElectricalDamageInfo>();
        List<float> damages = new List<float>();

        foreach (BuildComponent buildComponent in buildComponents)
        {
            float damage = TRandom.Range(info.BuildComponentDamageValue);
            float healthNew = Mathf.Max(0f, buildComponent.BuildComponentStatusController.GetCurrentHealth() - damage);

            BCMPowerBatteryController battery = buildComponent.BCM == null ? null : buildComponent.BCM.BCMPowerBatteryController;
            float batteryValue = battery == null ? 0f : Mathf.Min(battery.MaxUnits, battery.CurrentUnits + TRandom.Range(info.BuildComponentLoadValue));

            damageInfos.Add(new NTS_AIEventBuildComponentElectricalDamageInfo
            {
                NTID = buildComponent.NTIdentity.ID,
                CurrentHealth = healthNew,
                OverpoweredTime = buildComponent.BCM == null ? 0f : TRandom.Range(info.BuildComponentOverPoweredValue),
                BatteryValue = batteryValue
            });
            damages.Add(damage);
        }

        NTS_AIEventLightingStrike nts = new NTS_AIEventLightingStrike
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            Seed = TRandom.GetRandomSeedNetwork(),
            Position = position,
            EventID = GetNextEventIDServer(),
            Type = (byte)type,
            NTS_AIEventBuildComponentElectricalDamageInfos = damageInfos.ToArray(),
            NTS_PowerSystemStateChanges = NTS_PowerSystemStateChanges.Null()
        };

        AIEventLightingStrike aiEvent = NT_AIEventLightingStrike(nts);

        // The overload changed the power systems; their new states go with the strike. The strike
        // is sent before the damage, so the clients still see the health before it and keep the
        // same damage; the damage goes its own way and may destroy the component.
        nts.NTS_PowerSystemStateChanges = MainManager.BuildingManager.BuildPowerManager.NTSRecheckPowerSystemsServer(true);
        NetworkAIEventManager.SendAIEventLightingStrikeServer(nts);

        for (int i = 0; i < buildComponents.Count; i++)
        {
            if (damages[i] > 0f)
            {
                CombatManager.DamageBuildComponentDirectServer(buildComponents[i], damages[i], null);
            }
        }

        return aiEvent != null;
    }

    public static void NT_AIEventLightingStrikeClient(NTS_AIEventLightingStrike nts)
    {
        NT_AIEventLightingStrike(nts);

        if (!nts.NTS_PowerSystemStateChanges.IsEmpty())
        {
            MainManager.BuildingManager.BuildPowerManager.NTSetPowerSystemsStateFromNTS(nts.NTS_PowerSystemStateChanges);
        }
    }

    /// <summary>
    /// Both sides: the components are overloaded and their batteries loaded as the server rolled,
    /// and the event keeps what happened to each. A short circuit is its own event kind; the
    /// strike concerns the owners of the hit components, a strike that hit none every player.
    /// </summary>
    private static AIEventLightingStrike NT_AIEventLightingStrike(NTS_AIEventLightingStrike nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID((AIEventLightingStrike.TYPE)nts.Type == AIEventLightingStrike.TYPE.SHORT_CIRCUIT ? ITEMID_SHORTCIRCUIT : ITEMID_LIGHTINGSTRIKE);
        if (itemAIEvent == null)
        {
            return null;
        }

        NTS_AIEventBuildComponentElectricalDamageInfo[] damageInfos = nts.NTS_AIEventBuildComponentElectricalDamageInfos ?? new NTS_AIEventBuildComponentElectricalDamageInfo[0];
        List<int> ownerIDs = new List<int>();
        foreach (NTS_AIEventBuildComponentElectricalDamageInfo damageInfo in damageInfos)
        {
            int ownerID = NTIdentityManager.GetOwnerIDOfObject(NTIdentityManager.GetObjectOfType<BuildComponent>(damageInfo.NTID));
            if (ownerID >= 0 && !ownerIDs.Contains(ownerID))
            {
                ownerIDs.Add(ownerID);
            }
        }
        if (ownerIDs.Count == 0)
        {
            ownerIDs.AddRange(AIPlayerManager.PlayerOwnerIDs);
        }

        AIEventLightingStrike aiEvent = AddAIEvent(new AIEventLightingStrike(), nts.EventID, itemAIEvent, ownerIDs, nts.TimeStamp);
        aiEvent.Type = (AIEventLightingStrike.TYPE)nts.Type;
        aiEvent.Position = nts.Position;
        aiEvent.AfterInit(itemAIEvent.MinTime, nts.TimeStamp);

        foreach (NTS_AIEventBuildComponentElectricalDamageInfo damageInfo in damageInfos)
        {
            BuildComponent buildComponent = NTIdentityManager.GetObjectOfType<BuildComponent>(damageInfo.NTID);
            if (buildComponent == null)
            {
                continue;
            }

            float damage = Mathf.Max(0f, buildComponent.BuildComponentStatusController.GetCurrentHealth() - damageInfo.CurrentHealth);
            float batteryLoad = 0f;

            if (buildComponent.BCM != null)
            {
                BCMPowerBatteryController battery = buildComponent.BCM.BCMPowerBatteryController;
                if (battery != null)
                {
                    batteryLoad = Mathf.Max(0f, damageInfo.BatteryValue - battery.CurrentUnits);
                    battery.CurrentUnits = damageInfo.BatteryValue;
                }

                if (damageInfo.OverpoweredTime > 0f)
                {
                    buildComponent.BCM.SetOverPowered(true, nts.TimeStamp);
                }
            }

            aiEvent.AIEventBCEffectInfos.Add(buildComponent, buildComponent.NTIdentity.OwnerID, damage, damageInfo.OverpoweredTime, batteryLoad, nts.TimeStamp);
        }

        return aiEvent;
    }

    /// <summary>
    /// Every update, on server and clients alike: a strike takes the overload back from its
    /// components once their time is over. The end is a game time, so every peer takes it back at
    /// the same moment without a packet.
    /// </summary>
    private static void UpdateLightingStrike(AIEvent aiEvent, long timeStamp)
    {
        AIEventLightingStrike aiEventLightingStrike = aiEvent as AIEventLightingStrike;
        if (aiEventLightingStrike == null)
        {
            return;
        }

        aiEventLightingStrike.AIEventBCEffectInfos.UpdateOverPowered(timeStamp);
    }

    /// <summary>
    /// The component and, when it is in a power system, other components of that system drawn at
    /// random, at most maxCount in all.
    /// </summary>
    private static List<BuildComponent> CreateBuildComponentsOfPowerSystem(BuildComponent buildComponent, int maxCount)
    {
        List<BuildComponent> list = new List<BuildComponent>();
        list.Add(buildComponent);

        foreach (BuildPowerManager.PowerSystem powerSystem in MainManager.BuildingManager.BuildPowerManager.PowerSystems)
        {
            if (!powerSystem.BuildComponents.Contains(buildComponent))
            {
                continue;
            }

            List<BuildComponent> others = new List<BuildComponent>();
            foreach (BuildComponent b in powerSystem.BuildComponents)
            {
                if (b != buildComponent && b != null && !b.BuildComponentStatusController.IsDestroyed)
                {
                    others.Add(b);
                }
            }

            List<BuildComponent> picked = new List<BuildComponent>();
            TRandom.GetRandomValuesOfList(others, picked, Mathf.Max(0, maxCount - 1));
            list.AddRange(picked);
            break;
        }

        return list;
    }

    /// <summary>
    /// Event kind of the offers between players.
    /// </summary>
    public const int ITEMID_PLAYER_TRADE = 45;

    /// <summary>
    /// Server: the event of one side (ownerID) of the offer aiPlayerTradeID.
    /// </summary>
    public static void AddAIEventPlayerTrade(AIPlayer aiPlayerOffer, AIPlayer aiPlayerReceive, int aiPlayerTradeID, int ownerID, AIEventPlayerTrade.TYPE type)
    {
        if (aiPlayerOffer == null || aiPlayerReceive == null)
        {
            return;
        }

        NTS_AIEventPlayerTrade nts = new NTS_AIEventPlayerTrade
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)type,
            OwnerID = ownerID,
            AIPlayerIDOffer = aiPlayerOffer.OwnerID,
            AIPlayerIDReceive = aiPlayerReceive.OwnerID,
            AIPlayerTradeID = aiPlayerTradeID
        };
        NT_AIEventPlayerTrade(nts);
        NetworkAIEventManager.SendAIEventPlayerTradeServer(nts);
    }

    public static void NT_AIEventPlayerTradeClient(NTS_AIEventPlayerTrade nts)
    {
        NT_AIEventPlayerTrade(nts);
    }

    private static void NT_AIEventPlayerTrade(NTS_AIEventPlayerTrade nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_PLAYER_TRADE);
        if (itemAIEvent == null)
        {
            return;
        }

        AIEventPlayerTrade aiEvent = AddAIEvent(new AIEventPlayerTrade(), nts.EventID, itemAIEvent, CreateOwnerList(nts.OwnerID), nts.TimeStamp);
        aiEvent.AfterInit((AIEventPlayerTrade.TYPE)nts.Type, nts.AIPlayerTradeID, nts.AIPlayerIDOffer, nts.AIPlayerIDReceive);
    }

    /// <summary>
    /// Server: both sides' events of the offer end with the reason.
    /// </summary>
    public static void RemoveAIEventsPlayerTrade(int aiPlayerTradeID, AIEvent.REMOVE_REASON removeReason)
    {
        MovePreEvents();
        List<AIEvent> events = new List<AIEvent>(AIEvents);
        foreach (AIEvent aiEvent in events)
        {
            AIEventPlayerTrade aiEventPlayerTrade = aiEvent as AIEventPlayerTrade;
            if (aiEventPlayerTrade != null && !aiEventPlayerTrade.IsDestroyed && aiEventPlayerTrade.AIPlayerTradeID == aiPlayerTradeID)
            {
                NT_AIEventRemoveServer(aiEventPlayerTrade.EventID, removeReason);
            }
        }
    }

    // ---------------------------------------------------------------- relationships

    /// <summary>
    /// Event kind of colonists who became partners, married or broke up.
    /// </summary>
    public const int ITEMID_RELATIONSHIP = 46;

    /// <summary>
    /// Server: an event between colonists that lasts time seconds. In a FIGHT each colonist gets a
    /// relationship break-down pointing at the event.
    /// </summary>
    public static int AddAIEventRelationShipServer(AIEventRelationShip.TYPE type, List<Npc> npcs, int itemAIEventID, float time)
    {
        if (npcs == null || npcs.Count < 2 || GetItemAIEventByID(itemAIEventID) == null)
        {
            return -1;
        }

        List<int> ownerIDs = new List<int>();
        int[] ntIdentityIDs = new int[npcs.Count];
        for (int i = 0; i < npcs.Count; i++)
        {
            ntIdentityIDs[i] = npcs[i].NTIdentity.ID;
            if (!ownerIDs.Contains(npcs[i].NTIdentity.OwnerID))
            {
                ownerIDs.Add(npcs[i].NTIdentity.OwnerID);
            }
        }

        NTS_AIEventRelationShip nts = new NTS_AIEventRelationShip
        {
            EventID = GetNextEventIDServer(),
            ItemEventID = itemAIEventID,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)type,
            OwnerIDs = ownerIDs.ToArray(),
            NTIdentityIDsNpc = ntIdentityIDs,
            Time = time
        };
        NT_AIEventRelationShip(nts);
        NetworkAIEventManager.SendAIEventRelationShipServer(nts);
        return nts.EventID;
    }

    public static void NT_AIEventRelationShipClient(NTS_AIEventRelationShip nts)
    {
        NT_AIEventRelationShip(nts);
    }

    private static void NT_AIEventRelationShip(NTS_AIEventRelationShip nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(nts.ItemEventID);
        if (itemAIEvent == null)
        {
            return;
        }

        List<Npc> npcs = new List<Npc>();
        foreach (int id in nts.NTIdentityIDsNpc)
        {
            Npc npc = NTIdentityManager.GetObjectOfType<Npc>(id);
            if (npc != null)
            {
                npcs.Add(npc);
            }
        }

        AIEventRelationShip.TYPE type = (AIEventRelationShip.TYPE)nts.Type;
        AIEventRelationShip aiEvent = AddAIEvent(new AIEventRelationShip(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        aiEvent.AfterInit(type, npcs, nts.Time, nts.TimeStamp);

        if (type == AIEventRelationShip.TYPE.FIGHT)
        {
            List<int> referencedIDs = new List<int>();
            referencedIDs.Add(nts.EventID);
            foreach (Npc npc in npcs)
            {
                if (npc.AIControllerMentalBreakDown == null && !npc.NpcStatusController.IsDead())
                {
                    AINpcManager.CreateNpcBreakDown(npc, AIControllerNpcBreakDown.TYPE.RS_FIGHT, referencedIDs);
                }
            }
        }
    }

    // ---------------------------------------------------------------- quests

    /// <summary>
    /// Event kind of a quest taken from a visitor.
    /// </summary>
    public const int ITEMID_QUEST = 60;

    /// <summary>
    /// Server: an event of the quest aiQuestControllerID for its players; aiControllerID names the
    /// animals of a quest nest attack (-1 none). It lasts the event kind's shortest time.
    /// </summary>
    public static int AddAIEventQuestServer(AIEventQuest.TYPE type, int itemAIEventID, List<int> ownerIDs, int aiQuestControllerID, int aiControllerID)
    {
        if (ownerIDs == null || ownerIDs.Count == 0 || GetItemAIEventByID(itemAIEventID) == null)
        {
            return -1;
        }

        NTS_AIEventQuest nts = new NTS_AIEventQuest
        {
            EventID = GetNextEventIDServer(),
            ItemEventID = itemAIEventID,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)type,
            OwnerIDs = ownerIDs.ToArray(),
            AIQuestControllerID = aiQuestControllerID,
            AIControllerID = aiControllerID,
            NTIdentityIDs = new int[0]
        };
        NT_AIEventQuest(nts);
        NetworkAIEventManager.SendAIEventQuestServer(nts);
        return nts.EventID;
    }

    public static void NT_AIEventQuestClient(NTS_AIEventQuest nts)
    {
        NT_AIEventQuest(nts);
    }

    private static void NT_AIEventQuest(NTS_AIEventQuest nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(nts.ItemEventID);
        if (itemAIEvent == null)
        {
            return;
        }

        // A taken quest is accepted by the event's players, and its event lasts the quest's time.
        AIQuestController aiQuestController = AIQuestManager.GetAIQuestController(nts.AIQuestControllerID);
        float time = itemAIEvent.MinTime;
        if ((AIEventQuest.TYPE)nts.Type == AIEventQuest.TYPE.QUEST && aiQuestController != null)
        {
            AIQuestManager.AcceptQuest(aiQuestController, new List<int>(nts.OwnerIDs), nts.TimeStamp);
            time = aiQuestController.GetTime();
        }
        AIEventQuest aiEvent = AddAIEvent(new AIEventQuest(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        aiEvent.AfterInit((AIEventQuest.TYPE)nts.Type, nts.AIQuestControllerID, nts.AIControllerID, time, nts.TimeStamp);
    }

    /// <summary>
    /// Event kinds of the animal events, as the schedule and the commands use them.
    /// </summary>
    public const int ITEMID_ANIMAL_ATTACK_PLANTS = 29;
    public const int ITEMID_ANIMAL_NEST = 35;
    public const int ITEMID_ANIMAL_DEFEND = 52;
    public const int ITEMID_ANIMAL_ATTACK = 56;

    // ---------------------------------------------------------------- herds

    /// <summary>
    /// A herd that can go for plants goes for the plants of a player.
    /// </summary>
    public static bool TryAddAIEventAnimalAttackPlantsFromCommand()
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ANIMAL_ATTACK_PLANTS);
        if (itemAIEvent == null)
        {
            return false;
        }

        AIControllerAnimalHerd aiController;
        int aiPlayerIDTarget;
        TerrainBlock terrainBlockTarget;
        int maxPlants;
        if (!AIAnimalManager.TryFindAnimalHerdPlantAttackServer(out aiController, out aiPlayerIDTarget, out terrainBlockTarget, out maxPlants))
        {
            return false;
        }

        NTS_AIEventAnimalHerdAttack nts = new NTS_AIEventAnimalHerdAttack
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)AIControllerAnimalHerd.STATE.ATTACK_PLANT,
            AIControllerID = aiController.ID,
            OwnerIDs = new int[] { aiPlayerIDTarget },
            NTIdentityReferencedObject = NTIdentityManager.GetTerrainBlockNTID(terrainBlockTarget),
            MaxPlantsToDestroy = maxPlants
        };
        NT_AIEventAnimalHerdAttack(nts);
        NetworkAIEventManager.SendAIEventAnimalHerdAttackServer(nts);
        return true;
    }

    /// <summary>
    /// A herd that was hurt by a player's creature or building turns on it (ATTACK), or a nest herd
    /// defends its nest (DEFEND_NEST). Only a calm herd starts an event, and only against a player.
    /// </summary>
    public static bool TryAddAIEventAnimalHerdServer(AIControllerAnimalHerd aiController, AIControllerAnimalHerd.STATE state, StatusController statusControllerDamageDealer)
    {
        if (aiController == null || statusControllerDamageDealer == null || aiController.State != AIControllerAnimalHerd.STATE.DEFAULT || state == AIControllerAnimalHerd.STATE.DEFAULT || state == AIControllerAnimalHerd.STATE.ATTACK_PLANT)
        {
            return false;
        }

        int aiPlayerIDTarget = statusControllerDamageDealer.GetOwnerID();
        if (GetItemAIEventByID(ITEMID_ANIMAL_ATTACK_PLANTS) == null || !AIPlayerManager.IsPlayer(aiPlayerIDTarget))
        {
            return false;
        }

        NTIdentity ntIdentity = statusControllerDamageDealer.GetNTIdentity();
        NTS_AIEventAnimalHerdAttack nts = new NTS_AIEventAnimalHerdAttack
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)state,
            AIControllerID = aiController.ID,
            OwnerIDs = new int[] { aiPlayerIDTarget },
            NTIdentityReferencedObject = ntIdentity == null ? -1 : ntIdentity.ID,
            MaxPlantsToDestroy = 0
        };
        NT_AIEventAnimalHerdAttack(nts);
        NetworkAIEventManager.SendAIEventAnimalHerdAttackServer(nts);
        return true;
    }

    public static void NT_AIEventAnimalHerdAttackClient(NTS_AIEventAnimalHerdAttack nts)
    {
        NT_AIEventAnimalHerdAttack(nts);
    }

    private static void NT_AIEventAnimalHerdAttack(NTS_AIEventAnimalHerdAttack nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ANIMAL_ATTACK_PLANTS);
        if (itemAIEvent == null || AIAnimalManager.GetAIControllerAs<AIControllerAnimalHerd>(nts.AIControllerID) == null)
        {
            return;
        }

        AIControllerAnimalHerd.STATE state = (AIControllerAnimalHerd.STATE)nts.Type;
        StatusController statusControllerDamageDealer = null;
        TerrainBlock terrainBlockTarget = null;
        if (state == AIControllerAnimalHerd.STATE.ATTACK_PLANT)
        {
            terrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.NTIdentityReferencedObject);
        }
        else
        {
            statusControllerDamageDealer = StatusController.GetStatusControllerOfNTIdentityID(nts.NTIdentityReferencedObject);
        }

        AIEventAnimalAttack aiEvent = AddAIEvent(new AIEventAnimalAttack(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        aiEvent.AfterInit(nts.AIControllerID, statusControllerDamageDealer, terrainBlockTarget, nts.MaxPlantsToDestroy, state);
    }

    // ---------------------------------------------------------------- forest defenders

    /// <summary>
    /// Animals come to defend the forest where the player cut trees (terrainBlock; null lets
    /// AIAnimalManager pick a place near the colony). equipmentPoints 0 lets the defenders match the
    /// player.
    /// </summary>
    public static bool TryAddAIEventAnimalDefend(int aiPlayerIDTarget, int equipmentPoints, TerrainBlock terrainBlock)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ANIMAL_DEFEND);
        if (itemAIEvent == null || !AIPlayerManager.IsPlayer(aiPlayerIDTarget))
        {
            return false;
        }

        if (itemAIEvent.AIEventDifficultyInfo.IsBlockedByPeaceTime && AIDifficultyManager.IsInPeaceTime(NTTimeManager.NTTimeGame))
        {
            return false;
        }

        AIControllerAnimalDefend aiController = AIAnimalManager.NTTrySpawnAnimalDefendServer(aiPlayerIDTarget, equipmentPoints, terrainBlock);
        if (aiController == null)
        {
            return false;
        }

        NTS_AIEventAnimalDefend nts = new NTS_AIEventAnimalDefend
        {
            EventID = GetNextEventIDServer(),
            EventItemID = ITEMID_ANIMAL_DEFEND,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)AIEventAnimalDefend.TYPE.DEFEND,
            AIControllerID = aiController.ID,
            AIPlayerIDTarget = aiPlayerIDTarget,
            OwnerIDs = new int[] { aiPlayerIDTarget },
            NTIdentityReferencedObject = NTIdentityManager.GetTerrainBlockNTID(terrainBlock)
        };
        NT_AIEventAnimalDefend(nts);
        NetworkAIEventManager.SendAIEventAnimalDefendServer(nts);
        return true;
    }

    public static bool TryAddAIEventAnimalDefendFromCommand(int aiPlayerIDTarget, int equipmentPoints)
    {
        return TryAddAIEventAnimalDefend(aiPlayerIDTarget, equipmentPoints, null);
    }

    /// <summary>
    /// The defenders of a defend event turn on the player: their controller gets an attack event.
    /// </summary>
    public static bool TryAddAIEventAnimalDefendAttackServer(AIControllerAnimalDefend aiController, int itemAIEventID)
    {
        int aiPlayerIDTarget = aiController == null ? -1 : aiController.GetAIPlayerIDTarget();
        if (aiController == null || GetItemAIEventByID(itemAIEventID) == null || !AIPlayerManager.IsPlayer(aiPlayerIDTarget))
        {
            return false;
        }

        NTS_AIEventAnimalDefend nts = new NTS_AIEventAnimalDefend
        {
            EventID = GetNextEventIDServer(),
            EventItemID = itemAIEventID,
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)AIEventAnimalDefend.TYPE.ATTACK,
            AIControllerID = aiController.ID,
            AIPlayerIDTarget = aiPlayerIDTarget,
            OwnerIDs = new int[] { aiPlayerIDTarget },
            NTIdentityReferencedObject = -1
        };
        NT_AIEventAnimalDefend(nts);
        NetworkAIEventManager.SendAIEventAnimalDefendServer(nts);
        return true;
    }

    public static void NT_AIEventAnimalDefendClient(NTS_AIEventAnimalDefend nts)
    {
        NT_AIEventAnimalDefend(nts);
    }

    private static void NT_AIEventAnimalDefend(NTS_AIEventAnimalDefend nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(nts.EventItemID);
        if (itemAIEvent == null || AIAnimalManager.GetAIControllerAs<AIControllerAnimalDefend>(nts.AIControllerID) == null)
        {
            return;
        }

        AIEventAnimalDefend aiEvent = AddAIEvent(new AIEventAnimalDefend(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        if ((AIEventAnimalDefend.TYPE)nts.Type == AIEventAnimalDefend.TYPE.ATTACK)
        {
            aiEvent.AfterInitAttack(nts.AIControllerID, nts.TimeStamp, nts.AIPlayerIDTarget);
        }
        else
        {
            aiEvent.AfterInitDefend(nts.AIControllerID, nts.TimeStamp, nts.AIPlayerIDTarget);
        }
    }

    // ---------------------------------------------------------------- animal raids

    /// <summary>
    /// A pack of animals raids the player. equipmentPoints 0 lets the pack match the player.
    /// </summary>
    public static bool TryAddAIEventAnimalAttack(int aiPlayerIDTarget, int equipmentPoints)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ANIMAL_ATTACK);
        if (itemAIEvent == null || !AIPlayerManager.IsPlayer(aiPlayerIDTarget))
        {
            return false;
        }

        AIControllerAnimalAttack aiController = AIAnimalManager.NTTrySpawnAnimalAttackServer(aiPlayerIDTarget, equipmentPoints);
        if (aiController == null)
        {
            return false;
        }

        NTS_AIEventAnimalAttack nts = new NTS_AIEventAnimalAttack
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)AIEventAnimalAttackk.TYPE.DEFAULT,
            AIControllerID = aiController.ID,
            OwnerIDs = new int[] { aiPlayerIDTarget },
            NTIdentityReferencedObject = -1,
            MaxPlantsToDestroy = 0
        };
        NT_AIEventAnimalAttack(nts);
        NetworkAIEventManager.SendAIEventAnimalAttackServer(nts);
        return true;
    }

    public static void NT_AIEventAnimalAttackClient(NTS_AIEventAnimalAttack nts)
    {
        NT_AIEventAnimalAttack(nts);
    }

    private static void NT_AIEventAnimalAttack(NTS_AIEventAnimalAttack nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ANIMAL_ATTACK);
        if (itemAIEvent == null || AIAnimalManager.GetAIControllerAs<AIControllerAnimalAttack>(nts.AIControllerID) == null)
        {
            return;
        }

        AIEventAnimalAttackk aiEvent = AddAIEvent(new AIEventAnimalAttackk(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        aiEvent.InitAfter(nts.AIControllerID, (AIEventAnimalAttackk.TYPE)nts.Type);
    }

    // ---------------------------------------------------------------- nests

    /// <summary>
    /// A nest of animals settles near the player. itemCreatureID picks the animal (0: drawn from
    /// the nest spawn infos).
    /// </summary>
    public static bool AddAIEventAnimalNest(int aiPlayerIDTarget, int itemCreatureID)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ANIMAL_NEST);
        if (itemAIEvent == null || !AIPlayerManager.IsPlayer(aiPlayerIDTarget))
        {
            return false;
        }

        AIControllerAnimalNest aiController = AIAnimalManager.NTTrySpawnAnimalNestServer(aiPlayerIDTarget, itemCreatureID);
        if (aiController == null)
        {
            return false;
        }

        NTS_AIEventAnimalNest nts = new NTS_AIEventAnimalNest
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)AIEventAnimalNest.TYPE.DEFAULT,
            AIControllerID = aiController.ID,
            OwnerIDs = new int[] { aiPlayerIDTarget },
            Time = itemAIEvent.MinTime
        };
        NT_AIEventAnimalNest(nts);
        NetworkAIEventManager.SendAIEventAnimalNestServer(nts);
        return true;
    }

    /// <summary>
    /// A nest sends its animals against the player (ATTACK) or they defend it (DEFEND); the event
    /// shows it for time seconds.
    /// </summary>
    public static bool TryAddAIEventAnimalNestServer(AIControllerAnimalNest aiController, AIEventAnimalNest.TYPE type, float time)
    {
        if (aiController == null || GetItemAIEventByID(ITEMID_ANIMAL_NEST) == null || !AIPlayerManager.IsPlayer(aiController.GetAIPlayerIDTarget()))
        {
            return false;
        }

        NTS_AIEventAnimalNest nts = new NTS_AIEventAnimalNest
        {
            EventID = GetNextEventIDServer(),
            TimeStamp = NTTimeManager.NTTimeGame,
            Type = (byte)type,
            AIControllerID = aiController.ID,
            OwnerIDs = new int[] { aiController.GetAIPlayerIDTarget() },
            Time = time
        };
        NT_AIEventAnimalNest(nts);
        NetworkAIEventManager.SendAIEventAnimalNestServer(nts);
        return true;
    }

    public static bool TrySpawnAIEventAnimalNestFromCommand(int aiPlayerIDTarget, int itemCreatureID)
    {
        return AddAIEventAnimalNest(aiPlayerIDTarget, itemCreatureID);
    }

    public static void NT_AIEventAnimalNestClient(NTS_AIEventAnimalNest nts)
    {
        NT_AIEventAnimalNest(nts);
    }

    private static void NT_AIEventAnimalNest(NTS_AIEventAnimalNest nts)
    {
        ItemAIEvent itemAIEvent = GetItemAIEventByID(ITEMID_ANIMAL_NEST);
        if (itemAIEvent == null || AIAnimalManager.GetAIControllerAs<AIControllerAnimalNest>(nts.AIControllerID) == null)
        {
            return;
        }

        AIEventAnimalNest aiEvent = AddAIEvent(new AIEventAnimalNest(), nts.EventID, itemAIEvent, new List<int>(nts.OwnerIDs), nts.TimeStamp);
        aiEvent.AfterInit(nts.AIControllerID, (AIEventAnimalNest.TYPE)nts.Type, nts.Time, nts.TimeStamp);
    }
}
