/*
 * Keeps a weighted pool of candidate events for one AI player and picks the next one to schedule.
 * Init fills the pool from the global event catalogue for a new game, and Load rebuilds it from
 * saved data instead. The player controller calls GetNextAIETEventScheduleInfo each time it queues
 * a wanderer, enemy attack or trader. Weights change after every pick, so the pool must be saved
 * to keep the same odds after loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIETEventScheduleController
{
    public List<AIETEventScheduleInfo> AIETEventScheduleInfos = new List<AIETEventScheduleInfo>();

    public void Init()
    {
        foreach(KeyValuePair<int, ItemAIEvent> kvp in AIEventManager.ItemAIEvents)
        {
            ItemAIEvent itemAIEvent = kvp.Value;
            // Events with a base probability of zero never enter the pool, so they cannot be
            // picked here.
            if (itemAIEvent.AIEventTriggerInfo.Probability == 0)
            {
                continue;
            }

            if (Settings.IS_DEMOMODE && itemAIEvent.AIEventTriggerInfo.IsLockedByDemo)
            {
                continue;
            }

            // Only wanderer, enemy attack and trader events get an entry, and other catalogue
            // types are ignored. Each entry starts at the event's base probability.
            if (itemAIEvent.AIEventTriggerInfo.EventType == AIETAIPlayerController.EVENT_TYPE.WANDERER)
            {
                AIETEventScheduleInfo aietEventScheduleInfo = new AIETEventScheduleInfo()
                {
                    EventType = AIETAIPlayerController.EVENT_TYPE.WANDERER,
                    ItemAIEvent = itemAIEvent,
                    Probability = itemAIEvent.AIEventTriggerInfo.Probability
                };

                AIETEventScheduleInfos.Add(aietEventScheduleInfo);
            }

            else if (itemAIEvent.AIEventTriggerInfo.EventType == AIETAIPlayerController.EVENT_TYPE.ENEMY_ATTACK)
            {
                AIETEventScheduleInfo aietEventScheduleInfo = new AIETEventScheduleInfo()
                {
                    EventType = AIETAIPlayerController.EVENT_TYPE.ENEMY_ATTACK,
                    ItemAIEvent = itemAIEvent,
                    Probability = itemAIEvent.AIEventTriggerInfo.Probability
                };

                AIETEventScheduleInfos.Add(aietEventScheduleInfo);
            }

            else if (itemAIEvent.AIEventTriggerInfo.EventType == AIETAIPlayerController.EVENT_TYPE.TRADER)
            {
                AIETEventScheduleInfo aietEventScheduleInfo = new AIETEventScheduleInfo()
                {
                    EventType = AIETAIPlayerController.EVENT_TYPE.TRADER,
                    ItemAIEvent = itemAIEvent,
                    Probability = itemAIEvent.AIEventTriggerInfo.Probability
                };

                AIETEventScheduleInfos.Add(aietEventScheduleInfo);
            }

        }
    }

    #region SAVE & LOAD

    public void Load(SaveAIETEventScheduleController save)
    {
        // Appends without clearing. The player controller's Load calls this on a new controller in
        // place of Init, so saved weights, including raised ones, come back as they were.
        foreach (SaveAIETEventScheduleController.SaveAIETEventScheduleInfo saveAIETEventScheduleInfo in save.SaveAIETEventScheduleInfos)
        {
            AIETEventScheduleInfo aietEventScheduleInfo = new AIETEventScheduleInfo()
            {
                EventType = saveAIETEventScheduleInfo.EventType,
                ItemAIEvent = AIEventManager.GetItemAIEventByID(saveAIETEventScheduleInfo.AIEventItemID),
                Probability = saveAIETEventScheduleInfo.Probability,
            };

            AIETEventScheduleInfos.Add(aietEventScheduleInfo);
        }
    }

    public SaveAIETEventScheduleController Save()
    {
        SaveAIETEventScheduleController save = new SaveAIETEventScheduleController();

        foreach (AIETEventScheduleInfo aietEventScheduleInfo in AIETEventScheduleInfos)
        {
            SaveAIETEventScheduleController.SaveAIETEventScheduleInfo saveAIETEventScheduleInfo = new SaveAIETEventScheduleController.SaveAIETEventScheduleInfo()
            {
                EventType = aietEventScheduleInfo.EventType,
                AIEventItemID = aietEventScheduleInfo.ItemAIEvent.ID,
                Probability = aietEventScheduleInfo.Probability,
            };

            save.SaveAIETEventScheduleInfos.Add(saveAIETEventScheduleInfo);
        }

        return save;
    }

    #endregion

    /// <summary>
    /// Makes a weighted random pick among entries of the requested type whose tech key is valid for
    /// the player, then reweights them. Example: entries A and B are both at base 10 with
    /// multiplier 5. If A is chosen, A returns to 10 and B becomes 15, so the next draw favours B.
    /// </summary>
    public AIETEventScheduleInfo GetNextAIETEventScheduleInfo(AIETAIPlayerController.EVENT_TYPE eventType, AIPlayer aiPlayer)
    {
        // TChance is used through static calls, so it is cleared before it is filled and again
        // afterwards, which leaves no candidates behind.
        TChance.Clear();

        foreach(AIETEventScheduleInfo aietEventScheduleInfo in AIETEventScheduleInfos)
        {
            if (IsEventValidForSchedule(aietEventScheduleInfo, eventType, aiPlayer))
            {
                TChance.AddTProbability(aietEventScheduleInfo, aietEventScheduleInfo.Probability);
            }                
        }

        TChance.Calculate();

        AIETEventScheduleInfo aietEventScheduleInfoNextChosen = (AIETEventScheduleInfo)TChance.GetWithProbability();
        // The winner's weight resets to its catalogue base probability, not to its current value.
        aietEventScheduleInfoNextChosen.Probability = aietEventScheduleInfoNextChosen.ItemAIEvent.AIEventTriggerInfo.Probability;

        // Only entries that were eligible this round are boosted. Entries of other types, or with
        // an unmet tech key, keep their weight.
        foreach(AIETEventScheduleInfo aietEventScheduleInfo in AIETEventScheduleInfos)
        {
            if (aietEventScheduleInfo != aietEventScheduleInfoNextChosen && IsEventValidForSchedule(aietEventScheduleInfo, eventType, aiPlayer))
            {
                aietEventScheduleInfo.Probability += aietEventScheduleInfo.ItemAIEvent.AIEventTriggerInfo.ProbabilityMultiplier;
            }
        }

        TChance.Clear();

        return aietEventScheduleInfoNextChosen;
    }

    private bool IsEventValidForSchedule(AIETEventScheduleInfo a, AIETAIPlayerController.EVENT_TYPE eventType, AIPlayer aiPlayer)
    {
        // The tech key is checked against the player at call time, so eligibility can change
        // between calls without the pool changing.
        return a.EventType == eventType
               && AIPlayerManager.IsAITechKeyValid(aiPlayer, a.ItemAIEvent.AIEventTriggerInfo.AITechKey);
    }

    /// <summary>
    /// One pool entry: its type, its catalogue event, and a current weight that drifts from the
    /// base value as picks happen.
    /// </summary>
    public class AIETEventScheduleInfo
    {
        public AIETAIPlayerController.EVENT_TYPE EventType;

        public ItemAIEvent ItemAIEvent;

        public float Probability;
    }
}
