using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One quest an npc (NpcGiver) offers to a player (AIPlayerIDTarget): the quest kind
/// (AIQuestInfo), the values the group's quest info overrides, and what was drawn for it with its
/// seed (the items asked for, the items and currency paid). It is OFFERED until a player takes it,
/// then ACCEPTED for its time, and ends COMPLETED or FAILED. The players who took it are kept in
/// QuestTakers, the first of them is the main taker.
/// </summary>
public class AIQuestController
{
    public enum STATE
    {
        OFFERED,
        ACCEPTED,
        COMPLETED,
        FAILED
    }

    public int ID = -1;

    public AIQuestInfo AIQuestInfo;

    public AINpcGroupQuestOverrideValues AINpcGroupQuestOverrideValues;

    public Npc NpcGiver;

    public int Seed;

    public int AIPlayerIDTarget = -1;

    public STATE State = STATE.OFFERED;

    public AIQuestManager.QUEST_FAIL_REASON FailReason = AIQuestManager.QUEST_FAIL_REASON.NULL;

    public List<int> QuestTakers = new List<int>();

    public NTTimerMinTime NTTimerQuest = new NTTimerMinTime();

    /// <summary>
    /// Item ID to count of what the quest asks for.
    /// </summary>
    public Dictionary<int, int> TaskItems = new Dictionary<int, int>();

    /// <summary>
    /// Item ID to count of what the quest pays.
    /// </summary>
    public Dictionary<int, int> RewardItems = new Dictionary<int, int>();

    public int RewardCurrency;

    /// <summary>
    /// Set once the quest items of a quest nest were dropped, so they are dropped only once.
    /// </summary>
    public bool IsQuestItemsDropped;

    /// <summary>
    /// Draws the task and the reward with the seed, so every peer draws the same. Overridden values
    /// (not -1 or empty) replace those of the quest kind.
    /// </summary>
    public void Init(int id, AIQuestInfo aiQuestInfo, AINpcGroupQuestOverrideValues overrideValues, Npc npcGiver, int seed, int aiPlayerIDTarget)
    {
        this.ID = id;
        this.AIQuestInfo = aiQuestInfo;
        this.AINpcGroupQuestOverrideValues = overrideValues;
        this.NpcGiver = npcGiver;
        this.Seed = seed;
        this.AIPlayerIDTarget = aiPlayerIDTarget;

        TRandom.SetRandomSeedNetwork(seed);

        TaskItems.Clear();
        if (overrideValues != null && overrideValues.TaskItemIDs.Count > 0)
        {
            for (int i = 0; i < overrideValues.TaskItemIDs.Count && i < overrideValues.TaskItemCounts.Count; i++)
            {
                AddCount(TaskItems, overrideValues.TaskItemIDs[i], overrideValues.TaskItemCounts[i]);
            }
        }
        else
        {
            foreach (AIQuestInfoTypeItem item in aiQuestInfo.AIQuestInfoTypeItems)
            {
                if (TRandom.GetRandomCheck01(item.Probability))
                {
                    AddCount(TaskItems, item.ItemID, item.Count);
                }
            }
        }

        RewardItems.Clear();
        if (overrideValues != null && overrideValues.RewardItemIDs.Count > 0)
        {
            for (int i = 0; i < overrideValues.RewardItemIDs.Count && i < overrideValues.RewardItemCounts.Count; i++)
            {
                AddCount(RewardItems, overrideValues.RewardItemIDs[i], overrideValues.RewardItemCounts[i]);
            }
        }
        else
        {
            foreach (AIQuestInfoRewardItem item in aiQuestInfo.AIQuestInfoRewardItems)
            {
                if (TRandom.GetRandomCheck01(item.Probability))
                {
                    AddCount(RewardItems, item.ItemID, item.Count);
                }
            }
        }

        Vector3Int currency = aiQuestInfo.CurrencyCount;
        if (overrideValues != null && overrideValues.CurrencyCount.Length >= 3)
        {
            currency = new Vector3Int(overrideValues.CurrencyCount[0], overrideValues.CurrencyCount[1], overrideValues.CurrencyCount[2]);
        }
        RewardCurrency = DrawCurrency(currency);
    }

    private static void AddCount(Dictionary<int, int> items, int itemID, int count)
    {
        int current;
        items.TryGetValue(itemID, out current);
        items[itemID] = current + count;
    }

    /// <summary>
    /// From x to y (included) in steps of z; x when the range is empty.
    /// </summary>
    private static int DrawCurrency(Vector3Int currency)
    {
        int step = Mathf.Max(1, currency.z);
        int steps = Mathf.Max(0, (currency.y - currency.x) / step);
        return currency.x + TRandom.Range(0, steps + 1) * step;
    }

    /// <summary>
    /// Seconds the quest lasts once taken; an overridden time replaces that of the quest kind.
    /// </summary>
    public float GetTime()
    {
        if (AINpcGroupQuestOverrideValues != null && AINpcGroupQuestOverrideValues.Time >= 0f)
        {
            return AINpcGroupQuestOverrideValues.Time;
        }
        return AIQuestInfo.Time;
    }

    /// <summary>
    /// The player took the quest; the first one to take it becomes the main taker and starts its
    /// time.
    /// </summary>
    public void Accept(int ownerID, long timeStamp)
    {
        if (State != STATE.OFFERED && State != STATE.ACCEPTED)
        {
            return;
        }

        if (!QuestTakers.Contains(ownerID))
        {
            QuestTakers.Add(ownerID);
        }

        if (State == STATE.OFFERED)
        {
            State = STATE.ACCEPTED;
            NTTimerQuest.ReInit(timeStamp, (long)(GetTime() * 1000f));
        }
    }

    public void Complete()
    {
        if (IsActive())
        {
            State = STATE.COMPLETED;
        }
    }

    public void Fail(AIQuestManager.QUEST_FAIL_REASON failReason)
    {
        if (State == STATE.COMPLETED || State == STATE.FAILED)
        {
            return;
        }

        State = STATE.FAILED;
        FailReason = failReason;
    }

    /// <summary>
    /// Offered or taken, not over.
    /// </summary>
    public bool IsActive()
    {
        return State == STATE.OFFERED || State == STATE.ACCEPTED;
    }

    public bool IsOver()
    {
        return !IsActive();
    }

    /// <summary>
    /// The player who took the quest first; -1 while nobody took it.
    /// </summary>
    public int GetMainQuestTaker()
    {
        return QuestTakers.Count == 0 ? -1 : QuestTakers[0];
    }

    /// <summary>
    /// A taken item quest is completed once its items are in the taker's stockpiles; a taken quest
    /// fails when its time is over.
    /// </summary>
    public void UpdateServer()
    {
        if (State == STATE.ACCEPTED && AIQuestInfo.QuestType == AIQuestManager.QUEST_TYPE.ITEM && AIQuestManager.TryCompleteItemQuestServer(this))
        {
            Complete();
        }

        if (State == STATE.ACCEPTED && NTTimerQuest.IsFinished())
        {
            Fail(AIQuestManager.QUEST_FAIL_REASON.TIMEOUT);
        }
    }
}
