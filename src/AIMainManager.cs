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
    /// Counterpart of LoadBeforeBuildComponentCreation.
    /// </summary>
    public static SaveAIManager Save()
    {
        SaveAIManager save = new SaveAIManager();
        save.AIControllerIDNext = aiControllerIDNext;
        save.SaveAIDifficultyManager = AIDifficultyManager.Save();
        save.SaveAITradeManager = AITradeManager.Save();
        save.SaveAIEventTriggerManager = AIEventTriggerManager.Save();
        save.SaveAIRadioMessageManager = AIRadioMessageManager.Save();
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
