using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the AI managers as one: starts them, updates them on host and clients, resets them for a
/// new game and clears them when a game is left. It also hands out the AI controller IDs, which are
/// the same on every peer because only the server draws them and the spawn packets carry them.
/// The part of the AI that does not depend on world objects is loaded from SaveAIManager before
/// the build components are created; the npc groups follow once their npcs exist.
/// </summary>
public class AIMainManager : MonoBehaviour
{
    /// <summary>
    /// The ID the next AI controller gets.
    /// </summary>
    private static int aiControllerIDNext;

    public static int GetNextAICONTROLLERID()
    {
        return aiControllerIDNext++;
    }

    public static void Init()
    {
        aiControllerIDNext = 0;
        AIEventTriggerManager.Init();
        AIRadioMessageManager.Init();
        AITradeManager.Init();
    }

    /// <summary>
    /// Before the new world is made.
    /// </summary>
    public static void ReInitStartBeforeNewGame()
    {
        aiControllerIDNext = 0;
        AIRadioMessageManager.ReInitStartBeforeNewGame();
        AITradeManager.ReInitStartBeforeNewGame();
    }

    /// <summary>
    /// After the new world was made: the players' event schedules and radio start.
    /// </summary>
    public static void ReInitStartNewGame()
    {
        AIEventTriggerManager.ReInitStartNewGame();
        AIRadioMessageManager.ReInitStartNewGame();
    }

    public static void UpdateAIMainManagerServer()
    {
        AINpcManager.UpdateServer();
        AIEventTriggerManager.UpdateServer();
        AIEventManager.UpdateServer();
        AIQuestManager.UpdateServer();
        AIRadioMessageManager.UpdateAIRadioManagerServer();
        AITradeManager.UpdateServer();
    }

    public static void UpdateAIMainManagerClient()
    {
        AINpcManager.UpdateClient();
        AIEventManager.UpdateClient();
        AIRadioMessageManager.UpdateAIRadioManagerClient();
        AITradeManager.UpdateClient();
    }

    /// <summary>
    /// The controller ID counter and the managers that hold no world objects.
    /// </summary>
    public static void LoadBeforeBuildComponentCreation(SaveAIManager save)
    {
        aiControllerIDNext = save.AIControllerIDNext;

        AIDifficultyManager.Load(save.SaveAIDifficultyManager);
        AITradeManager.Load(save.SaveAITradeManager);
        AIEventTriggerManager.Load(save.SaveAIEventTriggerManager);
        AIRadioMessageManager.Load(save.SaveAIRadioMessageManager);
    }

    /// <summary>
    /// Once the creatures exist: the npc groups with their npcs, then the running AI events that
    /// point to them.
    /// </summary>
    public static void LoadAfterCreatures(SaveAIManager save)
    {
        AINpcManager.Load(save.SaveAINpcManager);
        LoadAIEvents(save.SaveAIEventColonistRequests, (AIEventColonistRequest aiEvent, SaveAIEventColonistRequest saveAIEvent) => aiEvent.Load(saveAIEvent));
        LoadAIEvents(save.SaveAIEventEnemyAttackPrepares, (AIEventEnemyAttackPrepare aiEvent, SaveAIEventEnemyAttackPrepare saveAIEvent) => aiEvent.Load(saveAIEvent));
        LoadAIEvents(save.SaveAIEventDefaults, (AIEventDefault aiEvent, SaveAIEventDefault saveAIEvent) => aiEvent.Load(saveAIEvent));
        LoadAIEvents(save.SaveAIEventGameOvers, (AIEventGameOver aiEvent, SaveAIEventGameOver saveAIEvent) => aiEvent.Load(saveAIEvent));
        LoadAIEvents(save.SaveAIEventLightingStrikes, (AIEventLightingStrike aiEvent, SaveAIEventLightingStrike saveAIEvent) => aiEvent.Load(saveAIEvent));
    }

    private static void LoadAIEvents<TSave, TAIEvent>(List<TSave> saves, Action<TAIEvent, TSave> load) where TAIEvent : AIEvent, new()
    {
        foreach (TSave save in saves)
        {
            TAIEvent aiEvent = new TAIEvent();
            load(aiEvent, save);
            AIEventManager.LoadAIEvent(aiEvent);
        }
    }

    /// <summary>
    /// Counterpart of LoadBeforeBuildComponentCreation and LoadAfterCreatures.
    /// </summary>
    public static SaveAIManager Save()
    {
        SaveAIManager save = new SaveAIManager();
        save.AIControllerIDNext = aiControllerIDNext;
        save.SaveAIDifficultyManager = AIDifficultyManager.Save();
        save.SaveAITradeManager = AITradeManager.Save();
        save.SaveAIEventTriggerManager = AIEventTriggerManager.Save();
        save.SaveAIRadioMessageManager = AIRadioMessageManager.Save();
        save.SaveAINpcManager = AINpcManager.Save();
        save.SaveAIEventColonistRequests = AIEventManager.AIEvents.OfType<AIEventColonistRequest>().Select(x => x.Save()).ToList();
        save.SaveAIEventEnemyAttackPrepares = AIEventManager.AIEvents.OfType<AIEventEnemyAttackPrepare>().Select(x => x.Save()).ToList();
        save.SaveAIEventDefaults = AIEventManager.AIEvents.OfType<AIEventDefault>().Select(x => x.Save()).ToList();
        save.SaveAIEventGameOvers = AIEventManager.AIEvents.OfType<AIEventGameOver>().Select(x => x.Save()).ToList();
        save.SaveAIEventLightingStrikes = AIEventManager.AIEvents.OfType<AIEventLightingStrike>().Select(x => x.Save()).ToList();
        return save;
    }

    public static void DestroyAll()
    {
        aiControllerIDNext = 0;
        AINpcManager.DestroyAll();
        AIEventTriggerManager.DestroyAll();
        AIEventManager.DestroyAll();
        AIQuestManager.DestroyAll();
        AIMedicalManager.DestroyAll();
        AIStatisticsManager.DestroyAll();
        AIPathManager.DestroyAll();
        AIRadioMessageManager.DestroyAll();
        AITradeManager.DestroyAll();
        AIEndEventManager.DestroyAll();
    }
}
