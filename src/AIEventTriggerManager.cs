#if UNITY_EDITOR
using UnityEditor;
#endif

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public static class AIEventTriggerManager
{
    public static AIETLightingstrikeController AIETLightingstrikeController = new AIETLightingstrikeController();

    public static AIETAIGlobalController AIETAIGlobalController = new AIETAIGlobalController();

    public static Dictionary<int, AIETAIPlayerController> AIETAIPlayerControllers = new Dictionary<int, AIETAIPlayerController>();

    public static void Init()
    {
    }

    public static void ReInitStartNewGame()
    {
        CreateAIETAIPlayerControllers();
        AIETAIGlobalController.Init();
    }

    private static void CreateAIETAIPlayerControllers()
    {
        foreach (KeyValuePair<int, AIPlayer> kvp in AIPlayerManager.AIPlayers)
        {
            if (kvp.Value.IsPlayer && AIPlayerManager.PlayerOwnerIDs.Contains(kvp.Key))
            {
                AIETAIPlayerController aietAIPlayerController = new AIETAIPlayerController();
                aietAIPlayerController.Init(kvp.Value);
                AIETAIPlayerControllers.Add(kvp.Value.OwnerID, aietAIPlayerController);
            }
        }
    }

    #region SAVE & LOAD

    public static void Load(SaveAIEventTriggerManager save)
    {
        foreach (SaveAIETAIPlayerController saveAIETAIPlayerController in save.SaveAIETAIPlayerControllers)
        {
            AIETAIPlayerController aietAIPlayerController = new AIETAIPlayerController();
            aietAIPlayerController.Load(saveAIETAIPlayerController);
            AIETAIPlayerControllers.Add(aietAIPlayerController.AIPlayer.OwnerID, aietAIPlayerController);
        }

        if (AIETAIPlayerControllers.Count == 0)
        {
            CreateAIETAIPlayerControllers();
        }

        AIETAIGlobalController.Load(save.SaveAIETAIGlobalController);
        AIETLightingstrikeController.Load(save.SaveAIETLightingstrikeController);
    }

    public static SaveAIEventTriggerManager Save()
    {
        SaveAIEventTriggerManager save = new SaveAIEventTriggerManager()
        {
            SaveAIETLightingstrikeController = AIETLightingstrikeController.Save(),
            SaveAIETAIGlobalController = AIETAIGlobalController.Save(),
        };

        foreach (KeyValuePair<int, AIETAIPlayerController> kvp in AIETAIPlayerControllers)
        {
            save.SaveAIETAIPlayerControllers.Add(kvp.Value.Save());
        }

        return save;
    }

    #endregion

    #region RAIN

    public static void SetRaining(bool isRaining)
    {
        foreach (KeyValuePair<int, AIETAIPlayerController> kvp in AIETAIPlayerControllers)
        {
            kvp.Value.AIETShortCircuitController.SetRaining(isRaining);
        }
    }

    #endregion

    #region UPDATE

    public static void UpdateServer()
    {
        AIETLightingstrikeController.UpdateServer();

        AIETAIGlobalController.UpdateServer();

        foreach (KeyValuePair<int, AIETAIPlayerController> kvp in AIETAIPlayerControllers)
        {
            kvp.Value.UpdateServer();
        }
    }

    public static void DestroyAll()
    {
        AIETLightingstrikeController.Clear();

        foreach (KeyValuePair<int, AIETAIPlayerController> kvp in AIETAIPlayerControllers)
        {
            kvp.Value.DestroyAll();
        }
        AIETAIPlayerControllers.Clear();

        AIETAIGlobalController.Clear();
    }

    #endregion

    #region HANDLE

    public static bool PrintUpcomingEvents(int ownerID)
    {
        if (!AIETAIPlayerControllers.ContainsKey(ownerID))
        {
            Log.Writeln(Log.INFO, "OwnerID not existing");
            return false;
        }

        AIETAIPlayerControllers[ownerID].PrintUpcomingEvents();
        return true;
    }

    public static bool PrintUpcomingEventsGlobal()
    {
        AIETAIGlobalController.PrintUpcomingEvents();

        return true;
    }

    public static bool TryAddAIRevengeEvent(int aiPlayerID, float time, int itemAIEvent, AIETAIPlayerController.EVENT_TYPE eventType)
    {
        if (!AIETAIPlayerControllers.ContainsKey(aiPlayerID))
        {
            Log.Writeln(Log.INFO, "OwnerID not existing");
            return false;
        }

        AIETAIPlayerControllers[aiPlayerID].TryAddUpcomingRevengeEvent(time, itemAIEvent, eventType);
        return true;
    }

    public static bool TryUpdateByRadioMessageServer(int itemAIEventID, int aiPlayerID, float newTime, long timeStamp)
    {
        if (!AIETAIPlayerControllers.ContainsKey(aiPlayerID))
        {
            Log.Writeln(Log.INFO, "OwnerID not existing");
            return false;
        }

        AIETAIPlayerControllers[aiPlayerID].TryUpdateExistingEvent(itemAIEventID, newTime, timeStamp);
        return true;
    }

    public static float TryGetreeCutValue(int aiPlayerID)
    {
        if (!AIETAIPlayerControllers.ContainsKey(aiPlayerID))
        {
            Log.Writeln(Log.INFO, "OwnerID not existing");
            return -1;
        }

        return AIETAIPlayerControllers[aiPlayerID].AIETTreeRemoveController.TreesCutValue;
    }

    public static bool TryAddTreeCutValue(int aiPlayerID, float value, TerrainBlock terrainBlockLastCut)
    {
        if (!AIETAIPlayerControllers.ContainsKey(aiPlayerID))
        {
            Log.Writeln(Log.INFO, "OwnerID not existing");
            return false;
        }

        AIETAIPlayerControllers[aiPlayerID].AIETTreeRemoveController.AddTreesCutValue(value, terrainBlockLastCut);

        return true;
    }

    public static void TrySetTreeCutDifficulty(float factor)
    {
        if (!NTSettings.IS_SCENE_LOADED)
        {
            return;
        }

        foreach (var kvp in AIETAIPlayerControllers)
        {
            kvp.Value.AIETTreeRemoveController.MapDifficultyValue(factor);
        }
    }

    #endregion
}
