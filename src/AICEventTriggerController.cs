using System;
using System.Collections.Generic;

/// <summary>
/// Watches how an npc group's visit goes (health lost, damage taken and dealt, kills by players,
/// time) and tells the group when one of the triggers of its AINpcGroupStatusInfo fires, with the
/// action picked for it (leave with revenge, turn into an attack, remove the event...). It also
/// runs the group's turn-to timer, after which a disguised group turns into the event it really is.
/// </summary>
public class AICEventTriggerController
{
    /// <summary>
    /// What a trigger option watches.
    /// </summary>
    public enum TRIGGER_TYPE
    {
        /// <summary>Share of the group's health left, (max - lost) / max.</summary>
        HEALTH,
        /// <summary>Share of the group's health taken by others' damage, counted from 1 down.</summary>
        DAMAGE_TAKEN,
        /// <summary>Damage the group dealt itself, compared with its max health.</summary>
        DAMAGE_DEALED,
        /// <summary>Share of the trigger time left; fires after TimeTrigger seconds.</summary>
        TIME
    }

    public enum TRIGGER_ACTION
    {
        NONE,
        REMOVE_EVENT,
        LEAVE_WITH_REVENGE,
        LEAVE_TRADER_REVENGE,
        TURN_TO_EVENT,
        SPAWN_EVENT_CAPTIVE
    }

    public enum TURN_TO_ACTION
    {
        NONE,
        TO_NPC_ATTACK
    }

    /// <summary>
    /// A fired trigger: the action and the values the file gave it.
    /// </summary>
    [Serializable]
    public class AICEventTriggerInfo
    {
        public TRIGGER_ACTION TriggerAction;
        public float Probability;
        public float TimeAction;
        public float ValueAction;
        public int IDAction;
    }

    /// <summary>
    /// One trigger option of the status info with its progress; kept whole in the save.
    /// </summary>
    [Serializable]
    public class AICEventTriggerOption
    {
        public TRIGGER_TYPE TriggerType;
        public float TriggerWhenUnder = -1f;
        public float ProbabilityTrigger = 1f;
        public float TimeTrigger = 10f;
        public bool IsTriggerOnAIPlayerKill;
        public List<AICEventTriggerInfo> Actions = new List<AICEventTriggerInfo>();

        /// <summary>
        /// Game time since when the condition holds; -1 while it does not.
        /// </summary>
        public long TimeStampConditionStart = -1;
        public bool IsDone;
    }

    /// <summary>
    /// The turn-to of the group: after Time seconds it turns into the event AIEventItemID by
    /// TurnToAction. IsTriggered reports the moment once.
    /// </summary>
    [Serializable]
    public class AICEventTriggerTurnTo
    {
        public bool IsActive;
        public TURN_TO_ACTION TurnToAction = TURN_TO_ACTION.NONE;
        public int AIEventItemID = -1;
        public long TimeStampStart;
        public long Time;
        public bool IsDone;

        public bool IsTriggered()
        {
            if (!IsActive || IsDone || TurnToAction == TURN_TO_ACTION.NONE)
            {
                return false;
            }

            if (NTTimeManager.NTTimeGame - TimeStampStart < Time)
            {
                return false;
            }

            IsDone = true;
            return true;
        }
    }

    public float MaxHealth;

    /// <summary>
    /// Max health of the members that died.
    /// </summary>
    public float DeadDamage;

    /// <summary>
    /// Damage the members dealt, rebuilt by the group every update.
    /// </summary>
    public float DealedDamage;

    public AICEventTriggerTurnTo aiCEventTriggerTurnTo = new AICEventTriggerTurnTo();

    public List<AICEventTriggerOption> Options = new List<AICEventTriggerOption>();

    /// <summary>
    /// Damage taken per owner ID of the dealer; -1 collects damage that counts for nobody.
    /// </summary>
    public Dictionary<int, float> DamageDealers = new Dictionary<int, float>();

    /// <summary>
    /// Members killed per owner ID of the killer.
    /// </summary>
    public Dictionary<int, int> Kills = new Dictionary<int, int>();

    private List<AICEventTriggerInfo> triggered = new List<AICEventTriggerInfo>();

    public static TURN_TO_ACTION GetTurnToActionOfKey(string key)
    {
        TURN_TO_ACTION action;
        if (key != null && Enum.TryParse(key.ToUpper(), out action))
        {
            return action;
        }

        return TURN_TO_ACTION.NONE;
    }

    public static TRIGGER_TYPE GetTriggerTypeOfKey(string key)
    {
        TRIGGER_TYPE type;
        if (key != null && Enum.TryParse(key.ToUpper(), out type))
        {
            return type;
        }

        return TRIGGER_TYPE.HEALTH;
    }

    public static TRIGGER_ACTION GetTriggerActionOfKey(string key)
    {
        TRIGGER_ACTION action;
        if (key != null && Enum.TryParse(key.ToUpper(), out action))
        {
            return action;
        }

        return TRIGGER_ACTION.NONE;
    }

    /// <summary>
    /// Takes the triggers of the group's status info; the counters gathered so far stay.
    /// </summary>
    public void Init(AINpcGroupStatusInfo info)
    {
        Options.Clear();

        foreach (AINpcGroupStatusInfo.AINpcGroupStatusTriggerOption o in info.AINpcGroupStatusTriggerOptions)
        {
            AICEventTriggerOption option = new AICEventTriggerOption
            {
                TriggerType = GetTriggerTypeOfKey(o.TriggerType),
                TriggerWhenUnder = o.TriggerWhenUnder,
                ProbabilityTrigger = o.ProbabilityTrigger,
                TimeTrigger = o.TimeTrigger,
                IsTriggerOnAIPlayerKill = o.IsTriggerOnAIPlayerKill
            };

            foreach (AINpcGroupStatusInfo.AINpcGroupStatusTriggerInfo t in o.AINpcGroupStatusTriggerInfos)
            {
                option.Actions.Add(new AICEventTriggerInfo
                {
                    TriggerAction = GetTriggerActionOfKey(t.Action),
                    Probability = t.Probability,
                    TimeAction = t.TimeAction,
                    ValueAction = t.ValueAction,
                    IDAction = t.IDAction
                });
            }

            Options.Add(option);
        }

        aiCEventTriggerTurnTo = new AICEventTriggerTurnTo
        {
            IsActive = info.IsTurnToEventActive,
            TurnToAction = info.TurnToAction,
            AIEventItemID = info.TurnToAIEventItemID,
            TimeStampStart = NTTimeManager.NTTimeGame,
            Time = (long)(info.TurnToTime * 1000f)
        };
    }

    public void AddMaxHealth(float maxHealth)
    {
        MaxHealth += maxHealth;
    }

    public void AddDeadDamage(float maxHealth)
    {
        DeadDamage += maxHealth;
    }

    public void ResetDealedDamage()
    {
        DealedDamage = 0f;
    }

    public void AddDamageDealerInfo(int aiPlayerIDDamageDealer, float damage)
    {
        float sum;
        DamageDealers.TryGetValue(aiPlayerIDDamageDealer, out sum);
        DamageDealers[aiPlayerIDDamageDealer] = sum + damage;
    }

    public void AddKillInfo(int aiPlayerIDDamageDealer)
    {
        int count;
        Kills.TryGetValue(aiPlayerIDDamageDealer, out count);
        Kills[aiPlayerIDDamageDealer] = count + 1;
    }

    /// <summary>
    /// Owners that damaged the group, most damage first; the -1 bucket is left out.
    /// </summary>
    public List<int> GetDamageDealers()
    {
        List<int> ids = new List<int>();
        foreach (KeyValuePair<int, float> pair in DamageDealers)
        {
            if (pair.Key != -1 && pair.Value > 0f)
            {
                ids.Add(pair.Key);
            }
        }

        ids.Sort((int a, int b) => DamageDealers[b].CompareTo(DamageDealers[a]));
        return ids;
    }

    public float GetDamageTaken()
    {
        float sum = 0f;
        foreach (KeyValuePair<int, float> pair in DamageDealers)
        {
            sum += pair.Value;
        }

        return sum;
    }

    public bool IsKilledByPlayer()
    {
        foreach (KeyValuePair<int, int> pair in Kills)
        {
            if (pair.Value > 0 && AIPlayerManager.IsPlayer(pair.Key))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The value an option compares with TriggerWhenUnder, a share from 1 down.
    /// </summary>
    private float GetTriggerValue(AICEventTriggerOption option, long timeStamp)
    {
        float max = MaxHealth <= 0f ? 1f : MaxHealth;

        switch (option.TriggerType)
        {
            case TRIGGER_TYPE.DAMAGE_TAKEN:
                return 1f - Math.Min(1f, GetDamageTaken() / max);
            case TRIGGER_TYPE.DAMAGE_DEALED:
                return 1f - Math.Min(1f, DealedDamage / max);
            case TRIGGER_TYPE.TIME:
                return 0f;
            default:
                return 1f - Math.Min(1f, (DeadDamage + GetDamageTaken()) / max);
        }
    }

    /// <summary>
    /// Checks every trigger that has not fired yet. A trigger fires once its condition held for
    /// TimeTrigger seconds (TIME triggers: once TimeTrigger seconds are over) and its chance roll
    /// passes; a failed roll uses it up as well. The action is picked from its actions by their
    /// chances. Returns the triggers fired now.
    /// </summary>
    public List<AICEventTriggerInfo> UpdateServer()
    {
        triggered.Clear();
        long timeStamp = NTTimeManager.NTTimeGame;

        foreach (AICEventTriggerOption option in Options)
        {
            if (option.IsDone)
            {
                continue;
            }

            bool condition = option.TriggerType == TRIGGER_TYPE.TIME || (option.TriggerWhenUnder >= 0f && GetTriggerValue(option, timeStamp) < option.TriggerWhenUnder);
            if (option.IsTriggerOnAIPlayerKill)
            {
                condition = condition && IsKilledByPlayer();
            }

            if (!condition)
            {
                option.TimeStampConditionStart = -1;
                continue;
            }

            if (option.TimeStampConditionStart < 0)
            {
                option.TimeStampConditionStart = timeStamp;
            }

            if (timeStamp - option.TimeStampConditionStart < (long)(option.TimeTrigger * 1000f))
            {
                continue;
            }

            option.IsDone = true;

            if (!TRandom.GetRandomCheck01(option.ProbabilityTrigger))
            {
                continue;
            }

            AICEventTriggerInfo action = PickAction(option);
            if (action != null && action.TriggerAction != TRIGGER_ACTION.NONE)
            {
                triggered.Add(action);
            }
        }

        return triggered;
    }

    /// <summary>
    /// Picks by the actions' chances; chances that add up to less than 1 leave room for no action.
    /// </summary>
    private static AICEventTriggerInfo PickAction(AICEventTriggerOption option)
    {
        if (option.Actions.Count == 0)
        {
            return null;
        }

        float roll = TRandom.Random01();
        float sum = 0f;
        foreach (AICEventTriggerInfo action in option.Actions)
        {
            sum += action.Probability;
            if (roll < sum)
            {
                return action;
            }
        }

        return null;
    }

    public SaveAICEventTriggerController Save()
    {
        SaveAICEventTriggerController save = new SaveAICEventTriggerController();
        save.MaxHealth = MaxHealth;
        save.DeadDamage = DeadDamage;
        save.DealedDamage = DealedDamage;
        save.AICEventTriggerTurnTo = aiCEventTriggerTurnTo;
        save.Options = new List<AICEventTriggerOption>(Options);
        foreach (KeyValuePair<int, float> pair in DamageDealers)
        {
            save.DamageDealerIDs.Add(pair.Key);
            save.DamageDealerValues.Add(pair.Value);
        }
        foreach (KeyValuePair<int, int> pair in Kills)
        {
            save.KillIDs.Add(pair.Key);
            save.KillCounts.Add(pair.Value);
        }
        return save;
    }

    /// <summary>
    /// Dealer and killer owner IDs are mapped to this session's IDs.
    /// </summary>
    public void Load(SaveAICEventTriggerController save)
    {
        MaxHealth = save.MaxHealth;
        DeadDamage = save.DeadDamage;
        DealedDamage = save.DealedDamage;
        aiCEventTriggerTurnTo = save.AICEventTriggerTurnTo ?? new AICEventTriggerTurnTo();
        Options = save.Options == null ? new List<AICEventTriggerOption>() : new List<AICEventTriggerOption>(save.Options);

        DamageDealers.Clear();
        for (int i = 0; i < save.DamageDealerIDs.Count && i < save.DamageDealerValues.Count; i++)
        {
            int id = save.DamageDealerIDs[i] == -1 ? -1 : NTSettings.GetLoadMappedOwnerID(save.DamageDealerIDs[i]);
            DamageDealers[id] = save.DamageDealerValues[i];
        }

        Kills.Clear();
        for (int i = 0; i < save.KillIDs.Count && i < save.KillCounts.Count; i++)
        {
            Kills[NTSettings.GetLoadMappedOwnerID(save.KillIDs[i])] = save.KillCounts[i];
        }
    }
}
