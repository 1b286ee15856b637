/*
 * Bootstraps the game. Start copies the inspector-assigned manager references into static fields
 * so any code can reach them, then runs LoadMain as a coroutine. LoadMain initializes the
 * subsystems in a fixed order and publishes a progress message and value through static fields.
 * Once loading ends, IS_MAIN_LOADED lets Update and LateUpdate run each frame, dispatching to
 * shared, server or client calls while a scene is loaded. Static helpers create and exit a world,
 * spawn the player after loading, tear down world subsystems before a world change, and prepare
 * the new-game or load-game panels.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class MainManager : MonoBehaviour {
	/// <summary>
	/// Loading status published by CreateMsg; across LoadMain the value climbs from 0.45 to 1.
	/// </summary>
	public static string CURRENT_MAIN_LOAD_MSG = string.Empty;
	/// <summary>
	/// Set to true only near the end of LoadMain; until then Update and LateUpdate return at once.
	/// </summary>
	public static bool IS_MAIN_LOADED = false;
	public static float CURRENT_MAIN_LOAD_VALUE;

    #region LinkedManagers
    [SerializeField]
    private GameObject prefabPlayer;
    /// <summary>
    /// Static copy of prefabPlayer, assigned in LoadMain rather than Start, so the static
    /// FinishLoading can instantiate the player; it stays null until LoadMain reaches that step.
    /// </summary>
    private static GameObject PrefabPlayer;

    /// <summary>
    /// No static copy is kept; this reference is used only in Start.
    /// </summary>
    [SerializeField]
    private SteamManager SteamManager;

    [SerializeField]
    private TDemoConverter tDemoConverter;
    public static TDemoConverter TDemoConverter;

    [SerializeField]
    private TerrainManager terrainManager;
    public static TerrainManager TerrainManager;

    [SerializeField]
    private TerrainZoneManager terrainZoneManager;
    public static TerrainZoneManager TerrainZoneManager;

    [SerializeField]
    private TerrainBlockInfoDataBase terrainBlockInfoDataBase;
    public static TerrainBlockInfoDataBase TerrainBlockInfoDataBase;

    [SerializeField]
    private AIMainManager aiMainManager;
    public static AIMainManager AIMainManager;

    [SerializeField]
    private ItemContainerManager itemContainerManager;
    public static ItemContainerManager ItemContainerManager;

    [SerializeField]
    private PoolObjectManager poolObjectManager;
    public static PoolObjectManager PoolObjectManager;

    [SerializeField]
    private BuildingManager buildingManager;
    public static BuildingManager BuildingManager;

    [SerializeField]
    private CreatureManager creatureManager;
    public static CreatureManager CreatureManager;

    [SerializeField]
    private TerrainMapManager terrainMapManager;
    public static TerrainMapManager TerrainMapManager;

    [SerializeField]
    private Constants constants;
    public static Constants Constants;

    [SerializeField]
    private CMManager cmmManager;
    public static CMManager CMManager;

    [SerializeField]
    private ItemDataBase itemDataBase;
    public static ItemDataBase ItemDataBase;

    [SerializeField]
    private ItemFoodManager itemFoodManager;
    public static ItemFoodManager ItemFoodManager;

    [SerializeField]
    private ItemCreator itemCreator;
    public static ItemCreator ItemCreator;

    [SerializeField]
    private UIManager uiManager;
    public static UIManager UIManager;

    [SerializeField]
    private VisualisationManager visualisationManager;
    public static VisualisationManager VisualisationManager;

    [SerializeField]
    private NetworkMainManager networkMainManager;
    public static NetworkMainManager NetworkMainManager;

    [SerializeField]
    private WeatherManager weatherManager;
    public static WeatherManager WeatherManager;

    [SerializeField]
    private MainInputManager mainInputManager;
    public static MainInputManager MainInputManager;

    [SerializeField]
    private NpcManager npcManager;
    public static NpcManager NpcManager;

    [SerializeField]
    private NpcJobManager npcJobManager;
    public static NpcJobManager NpcJobManager;

    [SerializeField]
    private ModeChangeManager modeChangeManager;
    public static ModeChangeManager ModeChangeManager;

    [SerializeField]
    private MoodIndicationManager moodIndicationManager;
    public static MoodIndicationManager MoodIndicationManager;

    [SerializeField]
    private MainCamera mainCamera;
    public static MainCamera MainCamera;

    [SerializeField]
    private PassPortImageCamera passPortImageCamera;
    public static PassPortImageCamera PassPortImageCamera;

    [SerializeField]
    private ScienceManager scienceManager;
    public static ScienceManager ScienceManager;

    [SerializeField]
    private NpcAttributeManager npcSkillManager;
    public static NpcAttributeManager NpcSkillManager;

    [SerializeField]
    private ScreenShotCam screenShotCam;
    public static ScreenShotCam ScreenShotCam;

    [SerializeField]
    private DebugManagerVisualisation debugManager;
    public static DebugManagerVisualisation DebugManager;

    [SerializeField]
    private AudioManager audioManager;
    public static AudioManager AudioManager;

    [SerializeField]
    private ExceptionHandler exceptionHandler;
    public static ExceptionHandler ExceptionHandler;
    #endregion

    public static Player MainPlayer;

	/// <summary>
	/// Counter embedded in the "Load last parts" messages; the post-increment makes the first
	/// message show 0, and each later message adds one.
	/// </summary>
	private int currentLastParts;
	private int maxLastParts = 15;

	/// <summary>
	/// The static references must be assigned before anything below runs, because
	/// ExceptionHandler.Init and every call in LoadMain go through the static fields, not the
	/// serialized ones.
	/// </summary>
	void Start() {
		//links info
		TDemoConverter = tDemoConverter;
		TerrainManager = terrainManager;
		TerrainZoneManager = terrainZoneManager;
		TerrainBlockInfoDataBase = terrainBlockInfoDataBase;
		AIMainManager = aiMainManager;
		ItemContainerManager = itemContainerManager;
		PoolObjectManager = poolObjectManager;
		BuildingManager = buildingManager;
		CreatureManager = creatureManager;
		TerrainMapManager = terrainMapManager;
		Constants = constants;
		CMManager = cmmManager;
		ItemDataBase = itemDataBase;
		ItemFoodManager = itemFoodManager;
		ItemCreator = itemCreator;
		UIManager = uiManager;
		VisualisationManager = visualisationManager;
		NetworkMainManager = networkMainManager;
		WeatherManager = weatherManager;
		MainInputManager = mainInputManager;
		NpcManager = npcManager;
		NpcJobManager = npcJobManager;
		ModeChangeManager = modeChangeManager;
		MainCamera = mainCamera;
		PassPortImageCamera = passPortImageCamera;
		ScienceManager = scienceManager;
		NpcSkillManager = npcSkillManager;
		ScreenShotCam = screenShotCam;
		DebugManager = debugManager;
		AudioManager = audioManager;
		MoodIndicationManager = moodIndicationManager;
		ExceptionHandler = exceptionHandler;

		ExceptionHandler.Init();

		// Steam setup happens here, before the load coroutine starts, while STMainManager.Init is
		// awaited only at the end of LoadMain.
		SteamManager.InitSteamManager();
		StartCoroutine(LoadMain());
	}

	#region MAIN

	/// <summary>
	/// Stores the message and value, then yields one frame so the new status can be shown before
	/// the next loading step. Callers use yield return, so the caller resumes only after that
	/// frame.
	/// </summary>
	public static IEnumerator CreateMsg(string msg, float value) {
		CURRENT_MAIN_LOAD_MSG = msg;
		CURRENT_MAIN_LOAD_VALUE = value;
		yield return null;
	}

	/// <summary>
	/// Steps run strictly in this order. The bare yield return null lines spread the work across
	/// frames. Steps that return an IEnumerator are awaited with yield return, so the sequence
	/// pauses until each one completes.
	/// </summary>
	public IEnumerator LoadMain() {
		yield return CreateMsg("Init main...", 0.45f);

		TerrainBlock.ResizeTerrainBlockUVS();
		TerrainGrassManager.Init();
		yield return null;
		SaveAndLoadManager.Init();
		yield return null;
		ItemLoader.LoadInit();
		yield return null;


		PrefabPlayer = prefabPlayer;
		NTTimeManager.Init();
		yield return null;
		

		yield return CreateMsg("Load language files..", 0.5f);
		LanguageManager.Init();
		TKeySpriteDecoder.ReInit();


		// Awaited, so NpcSkillManager.Init and every later step run only after the item database
		// coroutine finishes.
		yield return ItemDataBase.Init();
		NpcSkillManager.Init();
		yield return null;

		UIManager.UILogPanelScript.Init();
		ItemCreator.Init();
		yield return null;
		TerrainMapManager.Init();
		yield return null;
		ScienceManager.Init();
		yield return null;

		
		yield return CreateMsg("Init UI...", 0.8f);
		UIManager.Init();
		UIManager.ResetLanguages();

        // Worked example: this first call shows "[0/15]" at 0.8; by the last such call, at 0.99,
        // the counter reads 13.
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.8f);
        NetworkMainManager.Init();
        yield return null;
        PassPortImageCamera.Init();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.81f);
        WeatherManager.Init();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.82f);
        NpcManager.Init();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.83f);
        NpcMainManager.ReInitNewWorld();
		yield return null;

        // Two messages in a row each hold for one frame, so the counter advances by two before
        // VisualisationManager.Init runs.
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.86f);
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.88f);
        VisualisationManager.Init();
        yield return null;

        UIManager.SetUIMode(global::UIManager.UIMODE.MAIN);
        yield return null;

        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.90f);
        ModeChangeManager.SetCursorNull();
        // Awaited; JobBase.StaticInit runs only after the save manager's start-up coroutine
        // completes.
        yield return SaveAndLoadManager.InitSaveAndLoadManagerOnStart();
        yield return null;
        JobBase.StaticInit();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.93f);
        TransparentLayerManager.Init();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.94f);
        TerrainManager.Init();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.95f);
        BuildingManager.Init();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.96f);
        TerrainZoneManager.Init();
        yield return null;
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.97f);
        AIMainManager.Init();
        yield return null;
        RadiationManager.Init();
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.98f);
        PoolObjectManager.Init();
        yield return null;
        AudioManager.Init();
        yield return null;
        
        yield return CreateMsg("Load last parts [" + (currentLastParts++) + "/" + maxLastParts + "]...", 0.99f);
        ImpactManager.Init();
		yield return null;

		yield return CreateMsg("Init Steam...", 1f);
		// Steam initialization is the last awaited step, and IS_MAIN_LOADED stays false until it
		// completes.
		yield return STMainManager.Init();

		yield return null;
		yield return CreateMsg("[Finished]", 1f);

		// The flag flips only after every step above has run, which releases the per-frame updates
		// from the next Update on.
		IS_MAIN_LOADED = true;
		AudioManager.StartBGMusicMainMenu();

		UIManager.InitAfter();

		MainCamera.SetAll();
	}
	#endregion

	#region BOTH

	/// <summary>
	/// Runs every frame but returns until LoadMain has finished. The four always-on updates also
	/// run on the main menu, while UpdateInGame adds world updates only when a scene is loaded.
	/// </summary>
	public void Update() {
		if (!IS_MAIN_LOADED) {
			return;
		}
		//Always
		SaveAndLoadManager.UpdateSaveAndLoadManager();
		NTTimeManager.UpdateNTTimeManager();
		STMainManager.UpdateSTMainManager();
		AudioManager.UpdateAudioManager();

		UpdateInGame();
	}

	private void UpdateInGame() {
		if (!NTSettings.IS_SCENE_LOADED) {
			return;
		}

		//Both
		UpdateBoth();
		// UpdateBoth always runs first, then exactly one of the server or client updates, chosen
		// by NTSettings.IsServer.
		if (NTSettings.IsServer()) {
			UpdateServer();
		} else {
			UpdateClient();
		}
	}

	private void UpdateServer() {
		ItemContainerManager.UpdateItemContainerManagerServer();
		AIMainManager.UpdateAIMainManagerServer();
		RadiationManager.UpdateRadiationManagerServer();
		NTSpeedInterruptManager.UpdateNTSpeedInterrupManagerServer();
		AIDifficultyManager.UpdateAIDifficultyManagerServer();
	}

	private void UpdateClient() {
		AIMainManager.UpdateAIMainManagerClient();
		RadiationManager.UpdateRadiationManagerClient();
	}

	private void UpdateBoth() {
		StatusManager.UpdateStatusManager();
		MoodManager.UpdateMoodManager();
        BuildingManager.UpdateBuildingManager();
        BuildingManager.BuildPowerManager.UpdateBuildPowerManager();
        WeatherManager.UpdateWeatherManager();
        NpcTraitManager.UpdateNpcTraitManager();
        TerrainManager.UpdateTerrainManager();
        TutorialManager.UpdateTutorialManager();        
        UIManager.UIEventInfoPanelScript.UpdateInfoPanel();
    }

    #endregion

    /// <summary>
    /// Same gating as Update: nothing runs before loading ends or while no scene is loaded.
    /// </summary>
    void LateUpdate() {
        if (!IS_MAIN_LOADED) {
            return;
        }
        LateUpdateIngame();
    }

    private void LateUpdateIngame() {
        if (!NTSettings.IS_SCENE_LOADED) {
            return;
        }

        //Both
        LateUpdateBoth();
        if (NTSettings.IsServer()) {
            LateUpdateServer();
        } else {
            LateUpdateClient();
        }
    }

    public void LateUpdateServer() {

    }

    public void LateUpdateClient() {
    }

    public void LateUpdateBoth() {
        ScienceManager.LateUpdateScienceManager();
        TerrainJobManager.LateUpdate();
    }

    //SCENE CHANGE AND OTHER SH*T
    #region CHANGE

    public static void StartCreateWorld() {
		NetworkMainManager.NetworkMainLoadManager.StartCreateWorldProtocolServer();
	}

	/// <summary>
	/// Closes the main panel from the menu side, then takes the same exit path as StartExitWorld.
	/// </summary>
	public static void ForceExitGame() {
		UIManager.UIMainPanelScript.ForceExitGameFromMainManu();
		StartExitWorld();
	}

	/// <summary>
	/// Order: leave the Steam lobby, reset the network manager, call KillAll on its load manager,
	/// and only then start the exit coroutine.
	/// </summary>
	public static void StartExitWorld() {
		STNetworkManager.DisconnectLobby(true);

		NetworkMainManager.ResetToNull();

		NetworkMainManager.NetworkMainLoadManager.KillAll();
		NetworkMainManager.NetworkMainLoadManager.StartExitCoroutine();
	}
	#endregion

	/// <summary>
	/// Requires LoadMain to have assigned PrefabPlayer. The new Player becomes MainPlayer before
	/// its Init runs; then every panel is closed and the UI switches to game mode.
	/// </summary>
	public static void FinishLoading() {
		Player playerObj = Instantiate(PrefabPlayer).GetComponent<Player>();
		MainPlayer = playerObj;
		MainPlayer.Init();
		UIManager.UIMainPanelScript.ExitAllPanels();
		UIManager.UIMainPanelScript.SetGame();
		UIManager.SetUIMode(global::UIManager.UIMODE.GAME);
	}
	
	//ON LOAD 1
	public static void InitManagers(int seed) {
		BuildingManager.BuildPowerManager.ReInitManager();
		WeatherManager.InitManagerOnStart(seed);
	}

	public static void InitManagersAfter() {
		SaveAndLoadManager.ReInitAutoSave();
		MoodManager.ReInit();
		BuildingManager.BuildConstructionManager.SetHighLighted(false);
		// The power-system display mode is reset to the in-power-mode setting whenever these
		// managers are re-prepared.
		Settings.POWERSYSTEM_MODE = global::Settings.POWERSYSTEMMODE.WHEN_IN_POWER_MODE;
		BuildingManager.BuildPowerManager.ResetHighLighted();
	}



	//FOR CHANGE TO OTHER WORLD
	public static IEnumerator DestroyWorld() {
		// Tears subsystems down in this order. The yield return calls wait for each teardown
		// coroutine to finish before the next manager is destroyed, so a caller must run this as a
		// coroutine and wait on it.
		ModeChangeManager.SetModeNull();
		ItemExplorationManager.DestroyAll();
		// DO NOT ITEMLOADER
		WeatherManager.DestroyAll();
		NpcManager.DestroyAll();
		ScienceManager.DestroyAll();
		TerrainZoneManager.DestroyAll();
		TerrainNavigationManager.DestroyAll();
		yield return TerrainJobManager.DestroyAll();
        yield return TerrainManager.TerrainBlockVisManager.DestroyAll();
        yield return BuildingManager.DestroyAll();
        yield return VisualisationManager.DestroyAll();
        RadiationManager.DestroyAll();
        TerrainMeshChunkRecreator.DestroyAll();
        TerrainBlockInfoDataBase.DestroyAll();
        PoolObjectManager.ClearAll();
        TerrainManager.DestroyAll();
        ItemContainerManager.DestroyAll();
        AIMainManager.DestroyAll();
        MoodManager.DestroyAll();
        StatusManager.DestroyAll();
        AIPlayerManager.DestroyAll();
        LogInfo.DestroyAll();
        TerrainMapManager.DestroyAll();
        TerrainGrassManager.DestroyAll();
        TerrainVegetationManager.DestroyAll();
        TerrainTreeManager.DestroyAll();
        TerrainPlantManager.DestroyAll();
		NTSpeedInterruptManager.DestroyAll();
		UIExitKeyManager.DestroyAll();
        UIManager.DestroyAll();
		if (MainPlayer != null) {
			MainCamera.transform.SetParent(null); // the camera stays for the next world
			// Unparenting first keeps the camera out of the player's hierarchy when it is
			// destroyed; DestroyImmediate removes the player within this call rather than at the
			// end of the frame.
			DestroyImmediate(MainPlayer.gameObject);
		}

		TransparentLayerManager.Clear();
    }

	//AFTER DESTROY
	public static void StartNewGamePanel() {
		// Players are registered again, then the map, NPC and AI difficulty state are
		// reinitialized before the panel is prepared. Tech speed is FAST in single player and MP
		// otherwise.
		AIPlayerManager.RegisterPlayers();
		TerrainMapManager.ReInitNewWorld();
		NpcMainManager.ReInitNewWorld();
		AIDifficultyManager.ReInitNewWorld();
		TerrainMapManager.ReInitNewGame();
		global::Settings.SetTechSpeedMode(NTSettings.IsSinglePlayer() ? global::Settings.TECHSPEEDMODE.FAST : global::Settings.TECHSPEEDMODE.MP);
		UIManager.UIMainPanelScript.ReInitNewGame();
	}

	/// <summary>
	/// Unlike StartNewGamePanel, this only re-registers the players and prepares the load panel.
	/// </summary>
	public static void StartLoadGamePanel() {
		AIPlayerManager.RegisterPlayers();
		UIManager.UIMainPanelScript.ReInitLoadGame();

	}
	#region LINK

	/// <summary>
	/// Parents the camera to the target and zeroes its local position and rotation, so it sits at
	/// the target's origin and turns with it.
	/// </summary>
	public static void LinkMainCamera(Transform targetTransform) {
		MainCamera.transform.SetParent(targetTransform);
		MainCamera.transform.localPosition = Vector3.zero;
		MainCamera.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Sets MainPlayer without instantiating it or calling Init, unlike FinishLoading.
	/// </summary>
	public static void LinkMainPlayer(Player mainPlayer) {
		MainPlayer = mainPlayer;
	}

	#endregion

	//OTHERS
	public static void ExitGame() {
		// Application.Quit has no effect while running in the Unity editor.
		Application.Quit();
	}
}
