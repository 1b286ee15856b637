using System.Collections.Generic;

/// <summary>
/// The end of a game: the space program a player builds and launches (SP_STATE), the defend
/// waves sent against it (AIEndEventDefendInfoContainer, from the end event file), the end events
/// that run for a player meanwhile, and the demo monument of the demo version (DEMO_STATE).
/// </summary>
public static class AIEndEventManager
{
    /// <summary>
    /// Steps of the space program, in the order they are done.
    /// </summary>
    public enum SP_STATE
    {
        NULL,
        BUILD_THRUSTERS,
        BUILD_SUPPLYMODULE,
        BUILD_COCKPIT,
        REFUEL_SPACESHIP,
        START_TEST_0,
        START_TEST_1,
        START_TEST_2,
        CHOOSE_CREW,
        LAUNCH_SPACESHIP
    }

    public enum DEMO_STATE
    {
        IDLE,
        IN_PROGRESS,
        DESTROYED
    }

    /// <summary>
    /// One wave of the end event defence: which AI npc group (AIInfoContainerKey and index), how
    /// many, how strong (EquipmentPoints), aimed at what and spawned where, TimeOffSet seconds after
    /// the end event started, with TimePrepare seconds of preparation (-1 none).
    /// </summary>
    [System.Serializable]
    public class AIEndEventDefendInfo
    {
        public string Type;
        public string Target;
        public string SpawnPositionType;
        public float TimeOffSet;
        public float TimePrepare = -1f;
        public string AIInfoContainerKey;
        public int AIInfoContainerIndex;
        public int Count;
        public int EquipmentPoints;
    }

    [System.Serializable]
    public class AIEndEventDefendInfoContainer
    {
        public string KeyThis;
        public List<AIEndEventDefendInfo> AIEndEventDefendInfos = new List<AIEndEventDefendInfo>();
    }

    public static Dictionary<string, AIEndEventDefendInfoContainer> AIEndEventDefendInfoContainers = new Dictionary<string, AIEndEventDefendInfoContainer>();

    /// <summary>
    /// The space program of each owner, registered by the space program itself.
    /// </summary>
    public static Dictionary<int, BuildComponentSpaceProgram> BuildComponentSpacePrograms = new Dictionary<int, BuildComponentSpaceProgram>();

    /// <summary>
    /// IDs of the end events running for each owner.
    /// </summary>
    public static Dictionary<int, List<int>> EndEventIDs = new Dictionary<int, List<int>>();

    public static List<BuildComponentColonyStone> DemoMonuments = new List<BuildComponentColonyStone>();

    public static void LoadFromItemLoader(AIEndEventDefendInfoContainer container)
    {
        AIEndEventDefendInfoContainers[container.KeyThis] = container;
    }

    // ---------------------------------------------------------------- space program

    public static void RegisterBuildComponentSpaceProgram(int ownerID, BuildComponentSpaceProgram buildComponentSpaceProgram)
    {
        BuildComponentSpacePrograms[ownerID] = buildComponentSpaceProgram;
    }

    public static void UnregisterBuildComponentSpaceProgram(int ownerID, BuildComponentSpaceProgram buildComponentSpaceProgram)
    {
        BuildComponentSpaceProgram current;
        if (BuildComponentSpacePrograms.TryGetValue(ownerID, out current) && current == buildComponentSpaceProgram)
        {
            BuildComponentSpacePrograms.Remove(ownerID);
        }
    }

    /// <summary>
    /// Null while the owner has no space program.
    /// </summary>
    public static BuildComponentSpaceProgram GetBuildComponentSpaceProgram(int ownerID)
    {
        BuildComponentSpaceProgram buildComponentSpaceProgram;
        return BuildComponentSpacePrograms.TryGetValue(ownerID, out buildComponentSpaceProgram) ? buildComponentSpaceProgram : null;
    }

    // ---------------------------------------------------------------- end events

    public static void LinkEventServer(int ownerID, int eventID)
    {
        List<int> ids;
        if (!EndEventIDs.TryGetValue(ownerID, out ids))
        {
            ids = new List<int>();
            EndEventIDs.Add(ownerID, ids);
        }

        if (!ids.Contains(eventID))
        {
            ids.Add(eventID);
        }
    }

    public static void UnlinkEvent(int eventID)
    {
        foreach (KeyValuePair<int, List<int>> pair in EndEventIDs)
        {
            pair.Value.Remove(eventID);
        }
    }

    /// <summary>
    /// An end event that turned into another (a prepared attack that started) stays linked under
    /// the new event's ID. Unlinked events are left alone.
    /// </summary>
    public static void TryRelinkEventServer(int eventIDOld, int eventIDNew)
    {
        foreach (KeyValuePair<int, List<int>> pair in EndEventIDs)
        {
            int index = pair.Value.IndexOf(eventIDOld);
            if (index != -1)
            {
                if (eventIDNew < 0 || pair.Value.Contains(eventIDNew))
                {
                    pair.Value.RemoveAt(index);
                }
                else
                {
                    pair.Value[index] = eventIDNew;
                }
            }
        }
    }

    /// <summary>
    /// True while an end event runs for the owner; the ordinary AI events wait meanwhile.
    /// </summary>
    public static bool IS_ENDEVENTACTIVE(int ownerID)
    {
        List<int> ids;
        return EndEventIDs.TryGetValue(ownerID, out ids) && ids.Count > 0;
    }

    // ---------------------------------------------------------------- demo monument

    /// <summary>
    /// A demo monument was placed: it is watched from now on.
    /// </summary>
    public static void OnBuildComponentDemoMonumentProgressServer(BuildComponentColonyStone buildComponent)
    {
        if (buildComponent.Type != BuildComponentColonyStone.TYPE.DEMOMONUMENT)
        {
            return;
        }

        if (!DemoMonuments.Contains(buildComponent))
        {
            DemoMonuments.Add(buildComponent);
        }

        if (buildComponent.DemoState == DEMO_STATE.IDLE)
        {
            buildComponent.DemoState = DEMO_STATE.IN_PROGRESS;
        }
    }

    public static void OnBuildComponentDemoMonumentDestroyed(BuildComponentColonyStone buildComponent)
    {
        if (DemoMonuments.Remove(buildComponent))
        {
            buildComponent.DemoState = DEMO_STATE.DESTROYED;
        }
    }

    /// <summary>
    /// Forgets the game; the defend infos from the file stay.
    /// </summary>
    public static void DestroyAll()
    {
        BuildComponentSpacePrograms.Clear();
        EndEventIDs.Clear();
        DemoMonuments.Clear();
    }
}
