/*
 * Keeps each AI player's queue of radio message requests (orders built from registered
 * AIRadioMessageInfo templates) and the cooldowns that follow them, checks new requests on the
 * server, and copies every change to clients. A client edits the shared draft
 * AIPlayerRadioMessageInfoCurrent and sends it as an NTS_AIRadioMessageUpdate. The server checks
 * it with the scratch AIPlayerRadioMessageInfoNTSCheck, gives it an ID from RADIOMESSAGE_ID,
 * stores it and broadcasts it, and clients route replies through
 * NT_AIPlayerRadioMessageInfoClient. Making the call takes currency and marks the entry called,
 * and NT_AddAIEventBoth later starts cooldowns and drops the entries for that event. All state is
 * static, so ReInitStartNewGame or Load must fill the controllers before any lookup, and
 * DestroyAll empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public static class AIRadioMessageManager
{
    public enum MESSAGE_TYPE
    {
        TRADING_CARAVAN,
    }
    /// <summary>
    /// Upper-cases the key before parsing so that the match ignores case. Any exception, such as a
    /// null key or an unknown name, is swallowed and the result falls back to TRADING_CARAVAN.
    /// </summary>
    public static MESSAGE_TYPE GetMessageTypeOfKey(string key)
    {
        try
        {
            return (MESSAGE_TYPE)Enum.Parse(typeof(MESSAGE_TYPE), key.ToUpper());
        }
        catch
        {
        }
        return MESSAGE_TYPE.TRADING_CARAVAN;
    }
    /// <summary>
    /// Per-player state. The entry list keeps insertion order, and the first-pending lookups depend
    /// on that order. The cooldown list holds at most one timer per template key, because
    /// AddAIPlayerRadioMessageCoolDown restarts an existing timer instead of adding a second.
    /// </summary>
    public class AIPlayerRadioMessageController
    {
        public AIPlayer AIPlayer;
        public List<AIPlayerRadioMessageInfo> AIPlayerRadioMessageInfos = new List<AIPlayerRadioMessageInfo>();
        public List<AIPlayerRadioMessageCoolDown> AIPlayerRadioMessageCoolDowns = new List<AIPlayerRadioMessageCoolDown>();
        /// <summary>
        /// The server uses this to refuse a second request of the same MessageType while any entry
        /// of that type, called or not, is still in the list.
        /// </summary>
        public bool IsMessageTypeAlreadyExisting(MESSAGE_TYPE type)
        {
            foreach (AIPlayerRadioMessageInfo item in AIPlayerRadioMessageInfos)
            {
                if (item.AIRadioMessageInfo.MessageType == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True while at least one entry has not been called yet. IsMakeRadioCall uses it, and it
        /// ignores whether the player can pay.
        /// </summary>
        public bool IsPendingRadioCallExisting()
        {
            foreach (AIPlayerRadioMessageInfo item in AIPlayerRadioMessageInfos)
            {
                if (!item.IsCallDone)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Linear search that returns the first entry with the ID, or null. IDs come from the
        /// server's increasing RADIOMESSAGE_ID.
        /// </summary>
        public AIPlayerRadioMessageInfo GetAIPlayerRadioMessageInfoByID(int id)
        {
            foreach (AIPlayerRadioMessageInfo item in AIPlayerRadioMessageInfos)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns only the first entry tied to the event ID. IsEventCallDonw relies on this, so
        /// later entries for the same event are never examined there.
        /// </summary>
        public AIPlayerRadioMessageInfo GetAIPlayerRadioMessageInfoByItemAIEventID(int id)
        {
            foreach (AIPlayerRadioMessageInfo item in AIPlayerRadioMessageInfos)
            {
                if (item.AIRadioMessageInfo.AIEventIDReleated == id)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Same test as IsPendingRadioCallExisting but returns the entry itself. Unlike
        /// GetMakeRadioCallFirstID, it does not check currency.
        /// </summary>
        public AIPlayerRadioMessageInfo GetAIPlayerRadioMessageInfoMakeRadioCallFirst()
        {
            foreach (AIPlayerRadioMessageInfo item in AIPlayerRadioMessageInfos)
            {
                if (!item.IsCallDone)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Removes only the first match and stops there. An ID that is not present changes nothing.
        /// </summary>
        public void DeleteAIPlayerRadioMessageInfoByID(int id)
        {
            for (int i = 0; i < AIPlayerRadioMessageInfos.Count; i++)
            {
                if (AIPlayerRadioMessageInfos[i].ID == id)
                {
                    AIPlayerRadioMessageInfos.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Marks the entry called and restarts its arrival timer from the server's timestamp. The
        /// duration is Time scaled by 1000, so a Time of 45.5 gives 45500. The entry stays in the
        /// list until NT_AddAIEventBoth removes it.
        /// </summary>
        public void SetCalledAIPlayerRadioMessageInfoByID(int id, long timeStamp)
        {
            for (int i = 0; i < AIPlayerRadioMessageInfos.Count; i++)
            {
                if (AIPlayerRadioMessageInfos[i].ID == id)
                {
                    AIPlayerRadioMessageInfos[i].IsCallDone = true;
                    AIPlayerRadioMessageInfos[i].NTTimerArrive.ReInit(timeStamp, (long)(AIPlayerRadioMessageInfos[i].Time * 1000));
                    return;
                }
            }
        }
        /// <summary>
        /// If the template key already has a cooldown, its timer is restarted with the template's
        /// AIEventCoolDownTime scaled by 1000, for example 90 becomes 90000. Otherwise a new
        /// cooldown is appended, which keeps one cooldown per key.
        /// </summary>
        public void AddAIPlayerRadioMessageCoolDown(AIRadioMessageInfo aiInfo, long timeStamp)
        {
            foreach (AIPlayerRadioMessageCoolDown item in AIPlayerRadioMessageCoolDowns)
            {
                if (item.Key == aiInfo.KeyThis)
                {
                    item.NTTimerCoolDown.ReInit((long)(aiInfo.AIEventCoolDownTime * 1000));
                    return;
                }
            }
            AIPlayerRadioMessageCoolDown item2 = new AIPlayerRadioMessageCoolDown
            {
                Key = aiInfo.KeyThis,
                NTTimerCoolDown = new NTTimerCoolDown((long)(aiInfo.AIEventCoolDownTime * 1000))
            };
            AIPlayerRadioMessageCoolDowns.Add(item2);
        }
        /// <summary>
        /// Returns the time left on the matching timer, or -1 when the key has no cooldown. Callers
        /// test for -1 rather than reading this as a bool.
        /// </summary>
        public float IsAIMessageInfoInCoolDown(AIRadioMessageInfo aiInfo)
        {
            foreach (AIPlayerRadioMessageCoolDown item in AIPlayerRadioMessageCoolDowns)
            {
                if (item.Key == aiInfo.KeyThis)
                {
                    return item.NTTimerCoolDown.GetTimeLeftFloat();
                }
            }
            return -1;
        }

        public AIPlayerRadioMessageController()
        {
        }
        /// <summary>
        /// The saved owner ID passes through NTSettings.GetLoadMappedOwnerID before the player
        /// lookup. Entries and cooldowns are rebuilt in their saved order, which keeps the
        /// first-pending behaviour the same after loading.
        /// </summary>
        public void Load(SaveAIPlayerRadioMessageController save)
        {
            AIPlayer = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID(save.AIPlayerID));
            foreach (SaveAIPlayerRadioMessageInfo item in save.AIPlayerRadioMessageInfos)
            {
                AIPlayerRadioMessageInfo item2 = new AIPlayerRadioMessageInfo();
                item2.Load(item);
                AIPlayerRadioMessageInfos.Add(item2);
            }
            foreach (SaveAIPlayerRadioMessageCoolDown saveCoolDown in save.AIPlayerRadioMessageCoolDowns)
            {
                AIPlayerRadioMessageCoolDown coolDown = new AIPlayerRadioMessageCoolDown();
                coolDown.Load(saveCoolDown);
                AIPlayerRadioMessageCoolDowns.Add(coolDown);
            }
        }
        /// <summary>
        /// AIPlayer must already be set. The live OwnerID is written, and Load maps it back on the
        /// next load.
        /// </summary>
        public SaveAIPlayerRadioMessageController Save()
        {
            SaveAIPlayerRadioMessageController saveAIPlayerRadioMessageController = new SaveAIPlayerRadioMessageController();
            saveAIPlayerRadioMessageController.AIPlayerID = AIPlayer.OwnerID;
            foreach (AIPlayerRadioMessageInfo aIPlayerRadioMessageInfo in AIPlayerRadioMessageInfos)
            {
                saveAIPlayerRadioMessageController.AIPlayerRadioMessageInfos.Add(aIPlayerRadioMessageInfo.Save());
            }
            foreach (AIPlayerRadioMessageCoolDown aIPlayerRadioMessageCoolDown in AIPlayerRadioMessageCoolDowns)
            {
                saveAIPlayerRadioMessageController.AIPlayerRadioMessageCoolDowns.Add(aIPlayerRadioMessageCoolDown.Save());
            }
            return saveAIPlayerRadioMessageController;
        }
    }
    /// <summary>
    /// One radio message request: the chosen template, the selected option slots, the bought time
    /// steps, the derived prices and travel time, and the arrival timer. The same class serves as
    /// the client draft, as the server's scratch check object and as a stored entry.
    /// </summary>
    public class AIPlayerRadioMessageInfo
    {
        public AIRadioMessageInfo AIRadioMessageInfo;
        public int ID;
        /// <summary>
        /// TimePrice is only the part paid for time steps. FullPrice is the grand total that
        /// IsCurrencyValid and the payment code charge.
        /// </summary>
        public decimal TimePrice = 0;
        public decimal FullPrice = 0;
        /// <summary>
        /// Number of steps bought to shorten Time. The code keeps it between 0 and the template's
        /// TimeSteps.
        /// </summary>
        public int TimeSteps = 0;
        public float Time;
        public bool IsCallDone = false;
        public int NpcsCountOnCall = 0;
        /// <summary>
        /// Set only in NT_AddAIEventBoth, just before the entry leaves its list. Save does not
        /// write it and Load does not restore it.
        /// </summary>
        public bool IsDestroyed = false;

        public List<int> SlotsSelected = new List<int>();
        /// <summary>
        /// Replaced by Load, or restarted by SetCalledAIPlayerRadioMessageInfoByID when the call is
        /// made.
        /// </summary>
        public NTTimerExpire NTTimerArrive = new NTTimerExpire(1000);

        /// <summary>
        /// The template is looked up by its saved key, so a key that is no longer registered throws
        /// KeyNotFoundException. Prices are stored as strings, and a failed TryParse leaves the
        /// field at 0. SlotsSelected is taken as the save object's own list, not a copy.
        /// </summary>
        public void Load(SaveAIPlayerRadioMessageInfo save)
        {
            AIRadioMessageInfo = AIRadioMessageInfos[save.AIRadioMessageInfo];
            ID = save.ID;
            SlotsSelected = save.SlotsSelected;
            decimal.TryParse(save.TimePrice, out TimePrice);
            decimal.TryParse(save.FullPrice, out FullPrice);
            TimeSteps = save.TimeSteps;
            Time = save.Time;
            IsCallDone = save.IsCallDone;
            NpcsCountOnCall = save.NpcsCountOnCall;
            NTTimerArrive.Load(save.NTTimerArrive);
        }

        /// <summary>
        /// Writes the template key rather than the template, and decimals as strings. Load reverses
        /// both.
        /// </summary>
        public SaveAIPlayerRadioMessageInfo Save()
        {
            SaveAIPlayerRadioMessageInfo saveAIPlayerRadioMessageInfo = new SaveAIPlayerRadioMessageInfo();
            saveAIPlayerRadioMessageInfo.AIRadioMessageInfo = AIRadioMessageInfo.KeyThis;
            saveAIPlayerRadioMessageInfo.ID = ID;
            saveAIPlayerRadioMessageInfo.SlotsSelected = SlotsSelected;
            saveAIPlayerRadioMessageInfo.TimePrice = TimePrice.ToString();
            saveAIPlayerRadioMessageInfo.FullPrice = FullPrice.ToString();
            saveAIPlayerRadioMessageInfo.TimeSteps = TimeSteps;
            saveAIPlayerRadioMessageInfo.Time = Time;
            saveAIPlayerRadioMessageInfo.IsCallDone = IsCallDone;
            saveAIPlayerRadioMessageInfo.NpcsCountOnCall = NpcsCountOnCall;
            saveAIPlayerRadioMessageInfo.NTTimerArrive = NTTimerArrive.Save();
            return saveAIPlayerRadioMessageInfo;
        }

        /// <summary>
        /// Checks that the key exists and that every slot lies in 0..optionCount-1 before touching
        /// any field, so an early return leaves the object unchanged. The slots are then copied and
        /// TimeSteps is clamped to the template's limit: with a limit of 3, a requested 5 becomes 3
        /// and -1 becomes 0. Prices and Time are rebuilt by RecalculateAll.
        /// </summary>
        public MESSAGE_INVALID SetUpFromNTS(NTS_AIRadioMessageUpdate nts, int id)
        {
            if (!AIRadioMessageInfos.ContainsKey(nts.Key))
            {
                return MESSAGE_INVALID.KEY_NOT_EXIST;
            }
            AIRadioMessageInfo requestedInfo = AIRadioMessageInfos[nts.Key];
            int optionCount = requestedInfo.AIRadioMessageOptions.Count();
            foreach (int slot in nts.SlotsSelected)
            {
                if (slot < 0 || slot >= optionCount)
                {
                    return MESSAGE_INVALID.COUNT_INVALID;
                }
            }
            AIRadioMessageInfo = requestedInfo;
            SlotsSelected = new List<int>(nts.SlotsSelected);
            ID = id;
            FullPrice = 0;
            TimeSteps = 0;
            TimePrice = 0;
            NpcsCountOnCall = nts.NpcsCountOnCall;
            TimeSteps = Mathf.Clamp(nts.TimeSteps, 0, AIRadioMessageInfo.TimeSteps);
            Time = AIRadioMessageInfo.Time;
            RecalculateAll();
            return MESSAGE_INVALID.VALID;
        }
        /// <summary>
        /// Prices and Time are not sent. A receiver recomputes them from Key, slots and TimeSteps
        /// through SetUpFromNTS. TimeStamp is the current game time, and Type is always 0.
        /// </summary>
        public NTS_AIRadioMessageUpdate CreateNTS(int aiPlayerID)
        {
            NTS_AIRadioMessageUpdate nts = new NTS_AIRadioMessageUpdate();
            nts.AIPlayerIDRequest = aiPlayerID;
            nts.TimeStamp = NTTimeManager.NTTimeGame;
            nts.Key = AIRadioMessageInfo.KeyThis;
            nts.SlotsSelected = SlotsSelected.ToArray();
            nts.TimeSteps = TimeSteps;
            nts.ID = ID;
            nts.NpcsCountOnCall = NpcsCountOnCall;
            nts.Type = (byte)0;
            return nts;
        }

        /// <summary>
        /// Resets the draft to a template with no slots and no time steps. FullPrice starts as the
        /// base price only.
        /// </summary>
        public void ReInit(AIRadioMessageInfo aiInfo)
        {
            AIRadioMessageInfo = aiInfo;
            SlotsSelected.Clear();
            FullPrice = aiInfo.PriceGeneral;
            TimeSteps = 0;
            TimePrice = 0;
            Time = aiInfo.Time;
        }

        /// <summary>
        /// Worked example: PriceGeneral 10, slots 0 and 2 with option prices 5 and 7, TimeSteps 2,
        /// TimePrice 3, TimeDown 4, template Time 60, PerSlotPrices [0,2,4]. FullPrice becomes
        /// 10+5+7=22, TimePrice becomes 6 and Time becomes 60-8=52. The per-slot index is
        /// min(2,2)=2, which adds 4 for 26, and the time price brings the total to 32. Slots index
        /// the options directly, so they must be in range.
        /// </summary>
        public void RecalculateAll()
        {
            FullPrice = AIRadioMessageInfo.PriceGeneral;
            TimePrice = 0;
            foreach (int item in SlotsSelected)
            {
                FullPrice += AIRadioMessageInfo.AIRadioMessageOptions[item].Price;
            }
            TimePrice = AIRadioMessageInfo.TimePrice * (decimal)TimeSteps;

            Time = AIRadioMessageInfo.Time - (AIRadioMessageInfo.TimeDown * (float)TimeSteps);

            if (AIRadioMessageInfo.PerSlotPrices.Count > 0)
            {
                // The index is the number of selected slots, capped at the last entry. Five slots
                // against three entries use index 2.
                int index = Mathf.Min(AIRadioMessageInfo.PerSlotPrices.Count - 1, SlotsSelected.Count);
                FullPrice += AIRadioMessageInfo.PerSlotPrices[index];
            }
            FullPrice += TimePrice;
        }

        /// <summary>
        /// Never adds a duplicate index, and removal drops one occurrence. Prices are not updated
        /// here, so RecalculateAll has to run before they are shown or checked.
        /// </summary>
        public void SetSlotSelectedIndex(int index, bool value)
        {
            if (value)
            {
                if (!SlotsSelected.Contains(index))
                {
                    SlotsSelected.Add(index);
                }
            }
            else
            {
                SlotsSelected.Remove(index);
            }
        }

        public bool ContainsSlotSelectedIndex(int index)
        {
            return SlotsSelected.Contains(index);
        }

        /// <summary>
        /// More steps mean a shorter Time, so moving the time down means adding a step. That is
        /// allowed only below the template's TimeSteps.
        /// </summary>
        public bool IsTimeStepDownAllowed()
        {
            return TimeSteps < AIRadioMessageInfo.TimeSteps;
        }

        public bool IsTimeStepUpAllowed()
        {
            return TimeSteps > 0;
        }

        /// <summary>
        /// value is a step delta, such as +1 or -1, not an absolute count. The result is clamped to
        /// 0..template TimeSteps.
        /// </summary>
        public void SetTimeStep(int value)
        {
            TimeSteps += value;
            TimeSteps = Mathf.Clamp(TimeSteps, 0, AIRadioMessageInfo.TimeSteps);
        }

        public bool IsSlotsSelectedEmpty()
        {
            return SlotsSelected.Count == 0;
        }
    }
    /// <summary>
    /// The field default of 120000 applies only until Load overwrites the timer.
    /// AddAIPlayerRadioMessageCoolDown builds its own timer from the template's cooldown time.
    /// </summary>
    public class AIPlayerRadioMessageCoolDown
    {
        public string Key;
        public NTTimerCoolDown NTTimerCoolDown = new NTTimerCoolDown(120000);

        public void Load(SaveAIPlayerRadioMessageCoolDown save)
        {
            this.Key = save.Key;
            this.NTTimerCoolDown.Load(save.NTTimerCoolDown);
        }

        public SaveAIPlayerRadioMessageCoolDown Save()
        {
            return new SaveAIPlayerRadioMessageCoolDown()
            {
                Key = this.Key,
                NTTimerCoolDown = NTTimerCoolDown.Save()
            };
        }
    }

    /// <summary>
    /// Codes are sent as bytes in NTS_AIRadioMessageUpdate.IsInvalid. VALID is 0, and
    /// NT_AIPlayerRadioMessageInfoClient treats 0 as no error.
    /// </summary>
    public enum MESSAGE_INVALID
    {
        VALID,
        AIPLAYERID,
        KEY_NOT_EXIST,
        SLOTS_SELECTED_EMPTY,
        ALREADY_EXISTS,
        DELETE_ID_NOTFOUND,
        ALREADY_CALLED,
        IS_IN_COOLDOWN,
        COUNT_INVALID,
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if two templates share a KeyThis.
    /// </summary>
    public static void AddFromItemLoader(AIRadioMessageInfo a)
    {
        AIRadioMessageInfos.Add(a.KeyThis, a);
    }

    /// <summary>
    /// Next entry ID handed out by the server. It is post-incremented before the request is
    /// checked, so rejected requests also use up an ID. It is saved, and reset to 1024 by
    /// ReInitStartBeforeNewGame and DestroyAll.
    /// </summary>
    public static int RADIOMESSAGE_ID = 1024;
    public static Dictionary<string, AIRadioMessageInfo> AIRadioMessageInfos = new Dictionary<string, AIRadioMessageInfo>();

    public static Dictionary<int, AIPlayerRadioMessageController> AIPlayerRadioMessageControllers = new Dictionary<int, AIPlayerRadioMessageController>();
    /// <summary>
    /// Client-side draft that the UI edits. NT_SendAIPlayerRadioMessageInfoClient sends it as it
    /// stands.
    /// </summary>
    public static AIPlayerRadioMessageInfo AIPlayerRadioMessageInfoCurrent = new AIPlayerRadioMessageInfo();
    /// <summary>
    /// Server scratch object reused for every incoming request. Only the NTS built from it travels
    /// on, and NT_AIPlayerRadioMessageInfo stores a new object.
    /// </summary>
    public static AIPlayerRadioMessageInfo AIPlayerRadioMessageInfoNTSCheck = new AIPlayerRadioMessageInfo();
    /// <summary>
    /// Set while a client request is waiting for the server. It blocks further sends until a reply
    /// for the main owner arrives or DestroyAll runs.
    /// </summary>
    public static bool isWFSA = false;

    public static void Init()
    {
    }
    /// <summary>
    /// Resets only the ID counter. Controllers and the flag are left as they are.
    /// </summary>
    public static void ReInitStartBeforeNewGame()
    {
        RADIOMESSAGE_ID = 1024;
    }

    /// <summary>
    /// Clears per-player state, the counter and the flag. The registered templates in
    /// AIRadioMessageInfos stay.
    /// </summary>
    public static void DestroyAll()
    {
        AIPlayerRadioMessageControllers.Clear();
        RADIOMESSAGE_ID = 1024;
        SetWFSA(false);
    }

    /// <summary>
    /// Dictionary.Add throws if a player already has a controller, so this expects an empty
    /// dictionary, as after DestroyAll.
    /// </summary>
    public static void ReInitStartNewGame()
    {
        foreach (KeyValuePair<int, AIPlayer> aIPlayer in AIPlayerManager.AIPlayers)
        {
            AIPlayerRadioMessageController value = new AIPlayerRadioMessageController()
            {
                AIPlayer = aIPlayer.Value
            };
            AIPlayerRadioMessageControllers.Add(value.AIPlayer.OwnerID, value);
        }
    }

    /// <summary>
    /// A save without IsInit gets fresh, empty controllers for the current AI players instead of
    /// loaded ones. Loaded controllers are keyed by the remapped OwnerID. Radio icons are refreshed
    /// once at the end.
    /// </summary>
    public static void Load(SaveAIRadioMessageManager save)
    {
        if (!save.IsInit)
        {
            Log.Writeln(Log.INFO, "RECREATED AIPLAYER RADIOMESSAGES");
            ReInitStartNewGame();
            return;
        }
        RADIOMESSAGE_ID = save.RADIOMESSAGE_ID;
        foreach (SaveAIPlayerRadioMessageController saveController in save.AIPlayerRadioMessageControllers)
        {
            AIPlayerRadioMessageController controller = new AIPlayerRadioMessageController();
            controller.Load(saveController);
            AIPlayerRadioMessageControllers.Add(controller.AIPlayer.OwnerID, controller);
        }
        UpdateAllMakeRadioSigns();
    }
    /// <summary>
    /// IsInit is always true here, which tells Load to read the saved controllers.
    /// </summary>
    public static SaveAIRadioMessageManager Save()
    {
        SaveAIRadioMessageManager saveAIRadioMessageManager = new SaveAIRadioMessageManager();
        saveAIRadioMessageManager.IsInit = true;
        saveAIRadioMessageManager.RADIOMESSAGE_ID = RADIOMESSAGE_ID;
        foreach (KeyValuePair<int, AIPlayerRadioMessageController> aIPlayerRadioMessageController in AIPlayerRadioMessageControllers)
        {
            saveAIRadioMessageManager.AIPlayerRadioMessageControllers.Add(aIPlayerRadioMessageController.Value.Save());
        }
        return saveAIRadioMessageManager;
    }

    /// <summary>
    /// Runs in two passes. First, every template tied to the event ID starts or restarts a cooldown
    /// for this player. Then every entry of that player tied to the event is flagged and removed,
    /// called or not. A still-pending entry owned by the local main owner also logs a failure
    /// message. i-- keeps the loop from skipping the element that shifts into the removed slot. It
    /// returns false only when the player has no controller.
    /// </summary>
    public static bool NT_AddAIEventBoth(int itemAIEventID, int aiPlayerID, long timeStamp)
    {
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return false;
        }
        foreach (KeyValuePair<string, AIRadioMessageInfo> aIRadioMessageInfo in AIRadioMessageInfos)
        {
            if (aIRadioMessageInfo.Value.AIEventIDReleated == itemAIEventID)
            {
                AIPlayerRadioMessageControllers[aiPlayerID].AddAIPlayerRadioMessageCoolDown(aIRadioMessageInfo.Value, timeStamp);
            }
        }
        AIPlayerRadioMessageController aIPlayerRadioMessageController = AIPlayerRadioMessageControllers[aiPlayerID];
        for (int i = 0; i < aIPlayerRadioMessageController.AIPlayerRadioMessageInfos.Count; i++)
        {
            AIPlayerRadioMessageInfo aIPlayerRadioMessageInfo = aIPlayerRadioMessageController.AIPlayerRadioMessageInfos[i];
            if (aIPlayerRadioMessageInfo.AIRadioMessageInfo.AIEventIDReleated != itemAIEventID)
            {
                continue;
            }
            if (!aIPlayerRadioMessageInfo.IsCallDone && aiPlayerID == NTSettings.MAIN_OWNER_ID)
            {
                LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_made_radio_call_pending_failed"), true, MainManager.Constants.COLOR_LM_ORANGE));
            }
            aIPlayerRadioMessageInfo.IsDestroyed = true;
            aIPlayerRadioMessageController.AIPlayerRadioMessageInfos.RemoveAt(i--);
        }
        UpdateBCUI();
        UpdateAllMakeRadioSigns();
        return true;
    }

    /// <summary>
    /// Server and client tick the cooldowns in the same way.
    /// </summary>
    public static void UpdateAIRadioManagerServer()
    {
        UpdateCoolDowns();
    }
    public static void UpdateAIRadioManagerClient()
    {
        UpdateCoolDowns();
    }

    /// <summary>
    /// Ticks every cooldown timer and removes the expired ones. i-- re-checks the element that
    /// shifts down, and the radio UI is rebuilt after each removal.
    /// </summary>
    private static void UpdateCoolDowns()
    {
        foreach (KeyValuePair<int, AIPlayerRadioMessageController> aIPlayerRadioMessageController in AIPlayerRadioMessageControllers)
        {
            for (int i = 0; i < aIPlayerRadioMessageController.Value.AIPlayerRadioMessageCoolDowns.Count; i++)
            {
                aIPlayerRadioMessageController.Value.AIPlayerRadioMessageCoolDowns[i].NTTimerCoolDown.Update();
                if (aIPlayerRadioMessageController.Value.AIPlayerRadioMessageCoolDowns[i].NTTimerCoolDown.Check())
                {
                    aIPlayerRadioMessageController.Value.AIPlayerRadioMessageCoolDowns.RemoveAt(i--);
                    UpdateBCUI();
                }
            }
        }
    }

    /// <summary>
    /// Looks only at the first entry for the event. It returns that entry when its call is done,
    /// and null otherwise, including for an unknown player.
    /// </summary>
    public static AIPlayerRadioMessageInfo IsEventCallDonw(int itemAIEventID, int aiPlayerID)
    {
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return null;
        }
        AIPlayerRadioMessageInfo messageInfoByItemAIEventID = AIPlayerRadioMessageControllers[aiPlayerID].GetAIPlayerRadioMessageInfoByItemAIEventID(itemAIEventID);
        if (messageInfoByItemAIEventID == null || !messageInfoByItemAIEventID.IsCallDone)
        {
            return null;
        }
        return messageInfoByItemAIEventID;
    }

    /// <summary>
    /// True while the player has any uncalled entry, affordable or not.
    /// </summary>
    public static bool IsMakeRadioCall(int aiPlayerID)
    {
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return false;
        }
        return AIPlayerRadioMessageControllers[aiPlayerID].IsPendingRadioCallExisting();
    }

    /// <summary>
    /// -1 means the player is unknown or the template is not cooling down. Any other value is the
    /// time left.
    /// </summary>
    public static float GetCoolDownTime(AIRadioMessageInfo aiInfo, int aiPlayerID)
    {
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return -1;
        }
        return AIPlayerRadioMessageControllers[aiPlayerID].IsAIMessageInfoInCoolDown(aiInfo);
    }

    /// <summary>
    /// Goes from the event to its NPC group container, then to this player's group info, then to
    /// its spawn info. It returns CountTraders from the spawn count computed with customCount,
    /// which defaults to -1. An unknown player gets 0. The server uses the result as the upper
    /// limit on selected slots.
    /// </summary>
    public static int GetMaxAllowedTradersByNpcCount(AIRadioMessageInfo aiInfo, int aiPlayerID, int customCount = -1)
    {
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return 0;
        }
        ItemAIEvent itemAIEventByID = AIEventManager.GetItemAIEventByID(aiInfo.AIEventIDReleated);
        AINpcGroupCreateInfoContainer aINpcGroupCreateInfoContainerByKey = AINpcCreateManager.GetAINpcGroupCreateInfoContainerByKey(itemAIEventByID.AIEventCreateGroupInfo.GroupKey);
        AINpcGroupCreateInfo aINpcGroupCreateInfo = AINpcCreateManager.TryGetAINpcGroupCreateInfo(aINpcGroupCreateInfoContainerByKey, aiPlayerID);
        AINpcGroupSpawnInfo aINpcGroupSpawnInfo = AINpcCreateManager.GetAINpcGroupSpawnInfo(aINpcGroupCreateInfo.AINpcGroupSpawnInfoKS);
        return AINpcManager.CreateAINpcSpawnCountInfo(aINpcGroupSpawnInfo, aiPlayerID, customCount).CountTraders;
    }

    public static bool IsWFSA()
    {
        return isWFSA;
    }

    public static void SetWFSA(bool value)
    {
        isWFSA = value;
    }

    /// <summary>
    /// Walks the entries in order, skipping called ones and remembering any it cannot afford. The
    /// first affordable pending entry returns VALID and puts its ID in jobID. If none is affordable
    /// but some were skipped, the result is NOT_ENOUGH_CURRENCY, otherwise NOTHING_FOUND. jobID
    /// stays -1 unless the result is VALID.
    /// </summary>
    public static MAKE_CALL_RETURN_TYPE GetMakeRadioCallFirstID(int aiPlayerID, ref int jobID)
    {
        jobID = -1;
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return MAKE_CALL_RETURN_TYPE.AIPLAYER_NOT_EXISTS;
        }
        AIPlayerRadioMessageController aIPlayerRadioMessageController = AIPlayerRadioMessageControllers[aiPlayerID];
        AIPlayerRadioMessageInfo aIPlayerRadioMessageInfo = null;
        bool flag = false;
        foreach (AIPlayerRadioMessageInfo candidate in aIPlayerRadioMessageController.AIPlayerRadioMessageInfos)
        {
            if (candidate.IsCallDone)
            {
                continue;
            }
            if (!IsCurrencyValid(candidate, aiPlayerID))
            {
                flag = true;
                continue;
            }
            aIPlayerRadioMessageInfo = candidate;
            break;
        }
        if (aIPlayerRadioMessageInfo != null)
        {
            jobID = aIPlayerRadioMessageInfo.ID;
            return MAKE_CALL_RETURN_TYPE.VALID;
        }
        if (flag)
        {
            return MAKE_CALL_RETURN_TYPE.NOT_ENOUGH_CURRENCY;
        }
        return MAKE_CALL_RETURN_TYPE.NOTHING_FOUND;
    }

    /// <summary>
    /// The first entry with infoID decides the result, checking in order: already called, then
    /// currency.
    /// </summary>
    public static MAKE_CALL_RETURN_TYPE CheckRadioCallValid(int aiPlayerID, int infoID)
    {
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return MAKE_CALL_RETURN_TYPE.AIPLAYER_NOT_EXISTS;
        }
        AIPlayerRadioMessageController aIPlayerRadioMessageController = AIPlayerRadioMessageControllers[aiPlayerID];
        foreach (AIPlayerRadioMessageInfo aIPlayerRadioMessageInfo in aIPlayerRadioMessageController.AIPlayerRadioMessageInfos)
        {
            if (aIPlayerRadioMessageInfo.ID != infoID)
            {
                continue;
            }
            if (aIPlayerRadioMessageInfo.IsCallDone)
            {
                return MAKE_CALL_RETURN_TYPE.ALREADY_DONE;
            }
            if (!IsCurrencyValid(aIPlayerRadioMessageInfo, aiPlayerID))
            {
                return MAKE_CALL_RETURN_TYPE.NOT_ENOUGH_CURRENCY;
            }
            return MAKE_CALL_RETURN_TYPE.VALID;
        }
        return MAKE_CALL_RETURN_TYPE.NOTHING_FOUND;
    }

    public enum MAKE_CALL_RETURN_TYPE
    {
        VALID,
        AIPLAYER_NOT_EXISTS,
        NOTHING_FOUND,
        NOT_ENOUGH_CURRENCY,
        ALREADY_DONE,
    }

    /// <summary>
    /// FullPrice is multiplied by 100 and truncated, then compared with the owner's total count of
    /// the currency item. A price of 12.345 needs 1234.
    /// </summary>
    public static bool IsCurrencyValid(AIPlayerRadioMessageInfo a, int aiPlayerID)
    {
        int allFundsValue = TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiPlayerID);
        int requiredFunds = (int)(a.FullPrice * 100);
        return allFundsValue >= requiredFunds;
    }

    /// <summary>
    /// Shared buffer for the currency removal. It is cleared at the start of each call.
    /// </summary>
    private static List<ItemContainerDestroyStruct> itemContainerDestroyStructsCurrency = new List<ItemContainerDestroyStruct>();
    /// <summary>
    /// Server-side call. The request must pass CheckRadioCallValid. When FullPrice is non-zero,
    /// FullPrice×100 currency is gathered from the owner's containers, and if that gathering fails
    /// the method returns without marking anything called. It then notifies the event trigger with
    /// the entry's Time and the current time, applies the called state locally and broadcasts the
    /// same update.
    /// </summary>
    public static void NT_SendAIPlayerRadioMessageCalledServer(int aiPlayerID, int infoID)
    {
        if (!AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            return;
        }
        MAKE_CALL_RETURN_TYPE callReturnType = CheckRadioCallValid(aiPlayerID, infoID);
        if (callReturnType != MAKE_CALL_RETURN_TYPE.VALID)
        {
            return;
        }
        AIPlayerRadioMessageInfo aIPlayerRadioMessageInfoByID = AIPlayerRadioMessageControllers[aiPlayerID].GetAIPlayerRadioMessageInfoByID(infoID);
        if (aIPlayerRadioMessageInfoByID == null)
        {
            return;
        }
        itemContainerDestroyStructsCurrency.Clear();
        if (aIPlayerRadioMessageInfoByID.FullPrice != 0)
        {
            ItemContainerDestroyStruct itemContainerDestroyStruct = new ItemContainerDestroyStruct();
            itemContainerDestroyStruct.RemoveCount = (int)(aIPlayerRadioMessageInfoByID.FullPrice * 100);
            bool itemContainersZoneRemove = ItemContainerManager.GetItemContainersZoneRemove(itemContainerDestroyStruct.ItemContainers, ItemDataBase.GetItemByID<ItemResource>(Settings.ITEMID_CURRENCY), itemContainerDestroyStruct.RemoveCount, aiPlayerID);
            if (!itemContainersZoneRemove)
            {
                return;
            }
            itemContainerDestroyStructsCurrency.Add(itemContainerDestroyStruct);
            if (itemContainerDestroyStructsCurrency.Count > 0)
            {
                ItemCreator.RemoveItemContainerServer(itemContainerDestroyStructsCurrency, ItemCreator.DESTROY_TYPE.REMOVED);
            }
        }
        AIEventTriggerManager.TryUpdateByRadioMessageServer(aIPlayerRadioMessageInfoByID.AIRadioMessageInfo.AIEventIDReleated, aiPlayerID, aIPlayerRadioMessageInfoByID.Time, NTTimeManager.NTTimeGame);
        NTS_AIRadioMessageUpdate nts = new NTS_AIRadioMessageUpdate();
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        nts.ID = infoID;
        nts.AIPlayerIDRequest = aiPlayerID;
        nts.IsSetCalled = true;
        // Applied on the server first so that its own state matches before clients receive the
        // identical NTS.
        NT_AIPlayerRadioMessageInfoSetCalled(nts);
        NetworkAISpawnManager.SendAIRadioMessageUpdateServer(nts);
    }

    /// <summary>
    /// Does nothing while an earlier request is still waiting. The draft goes out under the main
    /// owner's ID, and the flag stays set until the server replies.
    /// </summary>
    public static void NT_SendAIPlayerRadioMessageInfoClient()
    {
        if (IsWFSA())
        {
            return;
        }
        SetWFSA(true);
        NTS_AIRadioMessageUpdate nts = AIPlayerRadioMessageInfoCurrent.CreateNTS(NTSettings.MAIN_OWNER_ID);
        NetworkAISpawnManager.SendAIRadioMessageUpdateClient(nts);
        UpdateBCUI();
    }

    /// <summary>
    /// Only uncalled entries can be removed. Nothing is deleted locally; the entry goes when the
    /// server's remove broadcast comes back.
    /// </summary>
    public static void NT_SendAIPlayerRadioMessageInfoDeleteClient(AIPlayerRadioMessageInfo aiInfo)
    {
        if (IsWFSA())
        {
            return;
        }
        if (aiInfo == null)
        {
            return;
        }
        if (aiInfo.IsCallDone)
        {
            return;
        }
        SetWFSA(true);
        NTS_AIRadioMessageUpdate nts = new NTS_AIRadioMessageUpdate();
        nts.AIPlayerIDRequest = NTSettings.MAIN_OWNER_ID;
        nts.ID = aiInfo.ID;
        nts.IsRemove = true;
        NetworkAISpawnManager.SendAIRadioMessageUpdateClient(nts);
        UpdateBCUI();
    }

    /// <summary>
    /// Server handler for add and remove requests. A request from the main owner clears the waiting
    /// flag at once. A request whose claimed player differs from the sender, or that names a player
    /// without a controller, is refused. Adds are checked in this order: key and slot range, trader
    /// limit, duplicate message type, cooldown. The first failure sends back its MESSAGE_INVALID
    /// code.
    /// </summary>
    public static void NT_AIPlayerRadioMessageInfoServer(NTS_AIRadioMessageUpdate nts, int aiPlayerID)
    {
        if (aiPlayerID == NTSettings.MAIN_OWNER_ID)
        {
            SetWFSA(false);
        }
        if (nts.AIPlayerIDRequest != aiPlayerID || !AIPlayerRadioMessageControllers.ContainsKey(aiPlayerID))
        {
            NT_SendAIPlayerRadioMessageInfoInvalidServer(MESSAGE_INVALID.AIPLAYERID, aiPlayerID);
            return;
        }
        if (nts.IsRemove)
        {
            AIPlayerRadioMessageInfo aIPlayerRadioMessageInfoByID = AIPlayerRadioMessageControllers[aiPlayerID].GetAIPlayerRadioMessageInfoByID(nts.ID);
            if (aIPlayerRadioMessageInfoByID == null)
            {
                NT_SendAIPlayerRadioMessageInfoInvalidServer(MESSAGE_INVALID.DELETE_ID_NOTFOUND, aiPlayerID);
                return;
            }
            if (aIPlayerRadioMessageInfoByID.IsCallDone)
            {
                NT_SendAIPlayerRadioMessageInfoInvalidServer(MESSAGE_INVALID.ALREADY_CALLED, aiPlayerID);
                return;
            }
            NT_SendAIPlayerDeleteValidServer(nts, aiPlayerID);
            return;
        }
        // Post-increment: the current counter value becomes the ID, and the counter advances even
        // if the check fails.
        MESSAGE_INVALID messageInvalid = AIPlayerRadioMessageInfoNTSCheck.SetUpFromNTS(nts, RADIOMESSAGE_ID++);
        if (messageInvalid != MESSAGE_INVALID.VALID)
        {
            NT_SendAIPlayerRadioMessageInfoInvalidServer(messageInvalid, aiPlayerID);
            return;
        }
        int count = AIPlayerRadioMessageInfoNTSCheck.SlotsSelected.Count;
        int maxAllowedTradersByNpcCount = GetMaxAllowedTradersByNpcCount(AIPlayerRadioMessageInfoNTSCheck.AIRadioMessageInfo, aiPlayerID);
        if (count > maxAllowedTradersByNpcCount)
        {
            NT_SendAIPlayerRadioMessageInfoInvalidServer(MESSAGE_INVALID.COUNT_INVALID, aiPlayerID);
            return;
        }
        if (AIPlayerRadioMessageControllers[aiPlayerID].IsMessageTypeAlreadyExisting(AIPlayerRadioMessageInfoNTSCheck.AIRadioMessageInfo.MessageType))
        {
            NT_SendAIPlayerRadioMessageInfoInvalidServer(MESSAGE_INVALID.ALREADY_EXISTS, aiPlayerID);
            return;
        }
        if (AIPlayerRadioMessageControllers[aiPlayerID].IsAIMessageInfoInCoolDown(AIPlayerRadioMessageInfoNTSCheck.AIRadioMessageInfo) != -1)
        {
            NT_SendAIPlayerRadioMessageInfoInvalidServer(MESSAGE_INVALID.IS_IN_COOLDOWN, aiPlayerID);
            return;
        }
        // Rebuilt from the checked scratch object, so clamped TimeSteps and copied slots replace
        // the client's raw values. NpcsCountOnCall is overwritten with the server's count of the
        // owner's living NPCs.
        nts = AIPlayerRadioMessageInfoNTSCheck.CreateNTS(aiPlayerID);
        nts.NpcsCountOnCall = NpcManager.GetAllAliveNpcsOfOwner(aiPlayerID).Count;
        NT_SendAIPlayerRadioMessageInfoValidServer(nts, aiPlayerID);
    }

    /// <summary>
    /// Client routing order is error code first, then remove, then set-called, and otherwise a new
    /// entry. The waiting flag clears for any reply addressed to the main owner.
    /// </summary>
    public static void NT_AIPlayerRadioMessageInfoClient(NTS_AIRadioMessageUpdate nts)
    {
        if (nts.AIPlayerIDRequest == NTSettings.MAIN_OWNER_ID)
        {
            SetWFSA(false);
        }
        if (nts.IsInvalid != 0)
        {
            NT_AIPlayerRadioMessageInfoInvalidAction(nts);
        }
        else if (nts.IsRemove)
        {
            NT_AIPlayerRadioMessageInfoRemove(nts);
        }
        else if (nts.IsSetCalled)
        {
            NT_AIPlayerRadioMessageInfoSetCalled(nts);
        }
        else
        {
            NT_AIPlayerRadioMessageInfo(nts);
        }
    }

    /// <summary>
    /// The reply carries only the code and the player ID. It is logged and refreshed locally before
    /// it is broadcast.
    /// </summary>
    private static void NT_SendAIPlayerRadioMessageInfoInvalidServer(MESSAGE_INVALID invalid, int aiPlayerIDRequest)
    {
        NTS_AIRadioMessageUpdate nTS_AIRadioMessageUpdate = new NTS_AIRadioMessageUpdate();
        nTS_AIRadioMessageUpdate.IsInvalid = (byte)invalid;
        nTS_AIRadioMessageUpdate.AIPlayerIDRequest = aiPlayerIDRequest;
        NT_AIPlayerRadioMessageInfoInvalidAction(nTS_AIRadioMessageUpdate);
        NetworkAISpawnManager.SendAIRadioMessageUpdateServer(nTS_AIRadioMessageUpdate);
    }

    /// <summary>
    /// Adds the entry on the server, then sends the same NTS so clients add an identical entry with
    /// the same ID.
    /// </summary>
    private static void NT_SendAIPlayerRadioMessageInfoValidServer(NTS_AIRadioMessageUpdate nts, int aiPlayerIDRequest)
    {
        nts.AIPlayerIDRequest = aiPlayerIDRequest;
        NT_AIPlayerRadioMessageInfo(nts);
        NetworkAISpawnManager.SendAIRadioMessageUpdateServer(nts);
    }

    private static void NT_AIPlayerRadioMessageInfoInvalidAction(NTS_AIRadioMessageUpdate nts)
    {
        Log.Writeln(Log.ERROR, "RadioMessageActionInvalid: " + (MESSAGE_INVALID)nts.IsInvalid);
        UpdateBCUI();
        UpdateAllMakeRadioSigns();
    }

    /// <summary>
    /// Removes the entry on the server, then broadcasts the same removal to clients.
    /// </summary>
    private static void NT_SendAIPlayerDeleteValidServer(NTS_AIRadioMessageUpdate nts, int aiPlayerIDRequest)
    {
        nts.AIPlayerIDRequest = aiPlayerIDRequest;
        NT_AIPlayerRadioMessageInfoRemove(nts);
        NetworkAISpawnManager.SendAIRadioMessageUpdateServer(nts);
    }

    /// <summary>
    /// Builds a fresh entry from the message and ignores SetUpFromNTS's result, since the server
    /// has already checked it. The controller is read through the indexer, so the player must have
    /// one.
    /// </summary>
    public static void NT_AIPlayerRadioMessageInfo(NTS_AIRadioMessageUpdate nts)
    {
        AIPlayerRadioMessageInfo item = new AIPlayerRadioMessageInfo();
        item.SetUpFromNTS(nts, nts.ID);
        AIPlayerRadioMessageControllers[nts.AIPlayerIDRequest].AIPlayerRadioMessageInfos.Add(item);
        UpdateBCUI();
        UpdateAllMakeRadioSigns();
    }

    /// <summary>
    /// Removes the entry with nts.ID from that player's list. A missing ID is ignored by the
    /// delete, but the player must have a controller.
    /// </summary>
    public static void NT_AIPlayerRadioMessageInfoRemove(NTS_AIRadioMessageUpdate nts)
    {
        AIPlayerRadioMessageControllers[nts.AIPlayerIDRequest].DeleteAIPlayerRadioMessageInfoByID(nts.ID);
        UpdateBCUI();
        UpdateAllMakeRadioSigns();
    }


    /// <summary>
    /// Sound and log message are played only when the called entry belongs to the local main owner.
    /// </summary>
    public static void NT_AIPlayerRadioMessageInfoSetCalled(NTS_AIRadioMessageUpdate nts)
    {
        AIPlayerRadioMessageControllers[nts.AIPlayerIDRequest].SetCalledAIPlayerRadioMessageInfoByID(nts.ID, nts.TimeStamp);
        UpdateBCUI();
        UpdateAllMakeRadioSigns();
        if (nts.AIPlayerIDRequest == NTSettings.MAIN_OWNER_ID)
        {
            AudioKeys.Play("aui_ui_makeradiocall00");
            LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_made_radio_call"), true, MainManager.Constants.COLOR_LM_ORANGE));
        }
    }

    /// <summary>
    /// Re-initialises every radio build component so its UI shows the current entries and
    /// cooldowns.
    /// </summary>
    private static void UpdateBCUI()
    {
        foreach (BuildComponentRadioComponent item in MainManager.BuildingManager.BuildComponentsRadioComponent)
        {
            PlayerBuildComponentController.TryReInitBuildComponent(item);
        }
    }
    /// <summary>
    /// Re-checks the make-radio-call icon on every radio build component.
    /// </summary>
    private static void UpdateAllMakeRadioSigns()
    {
        foreach (BuildComponentRadioComponent item in MainManager.BuildingManager.BuildComponentsRadioComponent)
        {
            item.ReCheckIconMakeRadioCall();
        }
    }
}
