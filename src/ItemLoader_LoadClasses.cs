/*
 * Loads the game's data at start-up: JSON definitions stored as Unity resources, plus init, update
 * and statistics files kept as plain files next to the data folder. Each resource loader first
 * calls CreatePath, which records the JSON path and its folder in two shared static fields. LoadT
 * then reads that recorded path, and the asset helpers (audio, sprites, textures, prefabs, meshes,
 * materials) put the recorded folder in front of the relative names found in the JSON. Init is a
 * coroutine that runs the loaders one after another, posts progress messages and waits a frame
 * between steps, then ends with AINpcCreateManager's check. LoadInit handles the plain files
 * through System.IO rather than Resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public static partial class ItemLoader {

    /// <summary>
    /// Resource-relative JSON locations. CreatePath turns each one into the working folder, and
    /// LoadT loads it through Resources.Load after removing ".json", so each must lie under the
    /// resources root and end in that extension. The folder part, such as
    /// "science/technologyfields/", becomes the base for asset names inside that file.
    /// </summary>
    public const string LOC_TECHNOLOGY_FIELDS = "science/technologyfields/technologyfields.json";
    public const string LOC_TECHNOLOGY_POINTS = "science/technologypoints/technologypoints.json";
    public const string LOC_TECHNOLOGY_PANELS = "science/technologypanels/technologypanels.json";

    /// <summary>
    /// These three start with "/../" and are appended straight to Application.dataPath, so the
    /// files sit in the parent of the data folder. They are read and written with System.IO, not
    /// Resources, and are created with defaults when missing.
    /// </summary>
    public const string LOC_INIT = "/../init.json";
    public const string LOC_STATISTICS = "/../statistics.json";
    public const string LOC_UPDATES = "/../updates.json";

    public const string LOC_NPC_SKILLS = "attributes/skills/skills.json";
    public const string LOC_NPC_TRAITS = "attributes/traits/traits.json";
    public const string LOC_NPC_EXPECTATIONS = "attributes/expectations/expectations.json";

    public const string LOC_NPCJOB_COMMAND_ICONS = "jobs/command_icons.json";
    public const string LOC_NPCJOB_SECTIONS = "jobs/jobsections/jobsections.json";

    public const string LOC_WEATHER = "weather/weather.json";

    public const string LOC_TERRAINBLOCKS = "terrain/terrainblocks/terrainblocks.json";
    public const string LOC_TERRAINPLANTS = "terrain/terrainplants/terrainplants.json";
    public const string LOC_TERRAINROCKS = "terrain/terrainrocks/terrainrocks.json";
    public const string LOC_TERRAINTREES = "terrain/terraintrees/terraintrees.json";
    public const string LOC_MINERALRESOURCES = "terrain/mineralresources/mineralresources.json";

    public const string LOC_MATERIAL_ICONS = "build/materialicons/materialicons.json";
    public const string LOC_FLOORS = "build/floors/floors.json";
    public const string LOC_WALLS = "build/walls/walls.json";
    public const string LOC_STAIRS = "build/stairs/stairs.json";
    public const string LOC_ROOFS = "build/roofs/roofs.json";
    public const string LOC_CHIMNEYS = "build/chimneys/chimneys.json";

    public const string LOC_FENCES_MATS = "build/fences/fences_mats.json";
    public const string LOC_BUILD_FENCES = "build/fences/fences.json";

    public const string LOC_BUILD_CRAFTING = "build/crafting/crafting.json";
    public const string LOC_BUILD_BEDS = "build/beds/beds.json";
    public const string LOC_BUILD_FURNITURE = "build/furniture/furniture.json";
    public const string LOC_BUILD_DOORS = "build/doors/doors.json";
    public const string LOC_BUILD_WINDOWS = "build/windows/windows.json";

    public const string LOC_BUILD_POWERSWITCHES = "build/powerswitches/powerswitches.json";
    public const string LOC_BUILD_POWERMPCONNECTORS = "build/powermpconnectors/powermpconnectors.json";
    public const string LOC_BUILD_POWERGENERATORS = "build/powergenerators/powergenerators.json";
    public const string LOC_BUILD_POWERBATTERIES = "build/powerbatteries/powerbatteries.json";
    public const string LOC_BUILD_REACTORCOMPONENTS = "build/reactorcomponents/reactorcomponents.json";
    public const string LOC_BUILD_WALLCOMPONENTS = "build/wallcomponents/wallcomponents.json";
    public const string LOC_BUILD_SCIENCE = "build/sciencetables/sciencetables.json";

    public const string LOC_BUILD_TURRETS = "build/turrets/turrets.json";
    public const string LOC_BUILD_ARTILLERY = "build/artillery/artillery.json";
    public const string LOC_BUILD_GRAVES = "build/graves/graves.json";
    public const string LOC_BUILD_MACHINES = "build/machines/machines.json";

    public const string LOC_BUILD_SPECIAL = "build/special/special.json";
    public const string LOC_BUILD_PROTECTORS = "build/protectors/protectors.json";
    public const string LOC_BUILD_NESTS = "build/nests/nests.json";
    public const string LOC_BUILD_ONWALL = "build/walldecorations/walldecorations.json";

    public const string LOC_BUILD_GATHERINGPOINTS = "build/gatheringpoints/gatheringpoints.json";
    public const string LOC_BUILD_INTERACTIONS = "build/interactions/interactions.json";
    public const string LOC_BUILD_SPACEPROGRAM = "build/spaceprogram/spaceprogram.json";

    public const string LOC_ITEMS_SE = "status/itemsse/itemsse.json";
    public const string LOC_ITEMS_SM = "status/itemssm/itemssm.json";
    public const string LOC_ITEMS_SR = "status/itemssr/itemssr.json";

    public const string LOC_ITEMS_RESOURCES = "items/resources/resources.json";
    public const string LOC_ITEMS_AMMO = "items/ammo/ammo.json";
    public const string LOC_ITEMS_FOOD = "items/food/food.json";
    public const string LOC_ITEMS_WEAPONS = "items/weapons/weapons.json";
    public const string LOC_ITEMS_CLOTHES = "items/clothes/clothes.json";
    public const string LOC_ITEMS_MEDICINE = "items/medicine/medicine.json";
    public const string LOC_ITEMS_BUTCHER = "items/butcher/butcher.json";
    public const string LOC_ITEMS_CURRENCY = "items/currency/currency.json";
    public const string LOC_ITEMS_QUESTS = "items/quests/quests.json";
    public const string LOC_ITEMS_SPECIAL = "items/special/special.json";
    public const string LOC_ITEMS_CTOOLS = "ctools/ctools.json";

    public const string LOC_CREATURES_COLONISTS = "creatures/colonists/colonists.json";
    public const string LOC_CREATURES_ANIMALS = "creatures/animals/animals.json";
    public const string LOC_MAINMENU = "mainmenu/mainmenu.json";
    public const string LOC_COLONIST_NAMES = "mainmenu/colonistnames.json";

    public const string LOC_EFFECTS_TMATERIAL = "effects/tmaterials/tmaterials.json";
    public const string LOC_EFFECTS_IMPACTS = "effects/impacts/impacts.json";
    public const string LOC_EFFECTS_EXPLOSIONS = "effects/explosions/explosions.json";
    public const string LOC_EFFECTS_DEFAULT = "effects/default/default.json";
    public const string LOC_EFFECTS_PROJECTILES = "effects/projectiles/projectiles.json";

    public const string LOC_AIEVENTS = "ai/aievents/aievents.json";
    public const string LOC_AIPLAYERS = "ai/aiplayers/aiplayers.json";
    public const string LOC_AIDIALOGS = "ai/aidialogs/aidialogs.json";
    public const string LOC_AIENDEVENTS = "ai/aiendevents/aiendevents.json";
    public const string LOC_AIGROUPS = "ai/aigroups/aigroups.json";
    public const string LOC_AINESTS = "ai/ainests/ainests.json";
    /// <summary>
    /// Both share the ai/ainests folder with LOC_AINESTS, so any asset named in either file
    /// resolves against "ai/ainests/".
    /// </summary>
    public const string LOC_AIDEFENDS = "ai/ainests/aidefends.json";
    public const string LOC_AIATTACKS = "ai/ainests/aiattacks.json";
    public const string LOC_AIHERDS = "ai/aiherds/aiherds.json";
    public const string LOC_AIACHIEVEMENT = "ai/aiachievements/aiachievements.json";
    public const string LOC_AIRADIOMESSAGES = "ai/airadiomessages/airadiomessages.json";
    public const string LOC_AIGROUP_EQUIPINFOS = "ai/aigroups/aigroups_equipinfos.json";
    public const string LOC_AIGROUP_ATTACKINFOS = "ai/aigroups/aigroups_attackinfos.json";
    public const string LOC_AIGROUP_SUPPLYINFOS = "ai/aigroups/aigroups_supplyinfos.json";
    public const string LOC_AIGROUP_CLOTHESINFOS = "ai/aigroups/aigroups_clothesinfos.json";
    public const string LOC_AIGROUP_GROUPSPAWNINFOS = "ai/aigroups/aigroups_groupspawninfos.json";
    public const string LOC_AIGROUP_GROUPBEHAVIORINFOS = "ai/aigroups/aigroups_groupbehaviorinfos.json";
    public const string LOC_AIGROUP_GROUPINTERACTIONINFOS = "ai/aigroups/aigroups_groupinteractioninfos.json";
    public const string LOC_AITRADES_PRICES = "ai/aitrades/aitrades_prices.json";
    public const string LOC_AITRADES_BARTER = "ai/aitrades/aitrades_barter.json";
    public const string LOC_AITRADES_DIRECT = "ai/aitrades/aitrades_direct.json";
    public const string LOC_AIQUESTS = "ai/aiquests/aiquests.json";
    public const string LOC_AIQUESTS_ANIMALINFOS = "ai/aiquests/aiquests_animalinfos.json";
    public const string LOC_AIQUESTS_CREATEINFOS = "ai/aiquests/aiquests_createinfos.json";

    public const string LOC_COLONISTCREATOR = "creatures/colonistcreator/colonistcreator.json";
    public const string LOC_AIPLAYER_BREAKDOWNINFOS = "ai/aiplayers/aiplayers_breakdowninfos.json";
    /// <summary>
    /// This sits one level deeper than the other build files, so names inside it resolve against
    /// "build/walldecorations/pictureinfos/".
    /// </summary>
    public const string LOC_PICTUREINFOS = "build/walldecorations/pictureinfos/pictureinfos.json";

    public const string LOC_TUTORIAL = "tutorial/tutorial.json";
    public const string LOC_UI = "ui/ui.json";

    public const string LOC_BGM = "sfx/bgm.json";
    public const string LOC_SFX = "sfx/sfx.json";
    public const string LOC_SFX_INFO = "sfx/sfx_info.json";

    /// <summary>
    /// Resource-relative path of the JSON currently being loaded, set by CreatePath and read by
    /// LoadT. Every loader shares it, so a loader must call CreatePath for its own file right
    /// before LoadT.
    /// </summary>
    static string CURRENT_PATH;
    /// <summary>
    /// Folder part of CURRENT_PATH, with its trailing slash, put in front of every asset name by
    /// the helpers below. Because it is static, a loader that yields inside its loop (LoadJsonSFX,
    /// LoadJsonBGM) relies on no other CreatePath running until it finishes, which the sequential
    /// Init keeps.
    /// </summary>
    static string CURRENT_LOCATION_FILE_RES;


    /// <summary>
    /// The init and update files load before statistics. A corrupt init.json is deleted first, so
    /// that it is made again with the defaults. LoadInitFile also rewrites init.json before
    /// returning.
    /// </summary>
    public static void LoadInit() {
        // The check itself sets Settings.SAVE_IS_CORRUPTED_INIT; here its result only adds a
        // warning to the log.
        if (CheckIfInitIsCorrupted()) {
            Log.Writeln(Log.WARN, "init.json was corrupt: replaced by the defaults");
        }
        // LoadLanguageInit reads only IsLanguageSelectOnStart. LoadInitFile then reads init.json
        // again for language, mode and the save flags, and writes it back.
        LoadLanguageInit();
        LoadInitFile();
        // A missing or unreadable statistics.json is replaced with a default one inside
        // LoadStatistics, so this step does not depend on init.json.
        LoadStatisticsFile();
    }

    public static IEnumerator Init() {
        string dest;
        dest = CreatePath(LOC_CREATURES_ANIMALS);
        var sampleC = new JsonItemsCreaturesContrainer();

        for(int a = 0; a < 1; a++) {
            sampleC.JsonItemsAnimal.Add(new JsonItems.JsonItemAnimal());
        }

        // Each CreateMsg call pairs a label with a progress fraction, rising from 0.51 to 0.8
        // across Init. A yielded IEnumerator such as LoadJsonSFX runs as a nested coroutine and
        // finishes before Init goes on.
        yield return MainManager.CreateMsg("Load SFX...", 0.51f);
        yield return LoadJsonSFX();
        // Each bare yield return null gives up the rest of the frame, so the loaders are spread
        // over separate frames instead of all running in one.
        yield return null;
        yield return LoadJsonBGM();
        yield return null;
        LoadJsonSFXInfo();
        yield return null;
        LoadJobSections();
        yield return null;


        yield return MainManager.CreateMsg("Load effects...", 0.52f);
        yield return LoadEffects();
        yield return null;
        yield return MainManager.CreateMsg("Load weather...", 0.53f);
        LoadWeathers();
        yield return null;

        yield return MainManager.CreateMsg("Load items SE...", 0.54f);
        LoadItemsSE();
        yield return null;
        yield return MainManager.CreateMsg("Load items SM...", 0.55f);
        LoadItemsSM();
        yield return null;
        yield return MainManager.CreateMsg("Load items SR...", 0.55f);
        LoadItemsSR();
        yield return null;
        yield return MainManager.CreateMsg("Load items ctool...", 0.55f);
        // These four are coroutines that yield inside themselves, so no extra frame wait follows
        // them here.
        yield return LoadColonistCreator();
        yield return LoadItemsCTool();
        yield return LoadItems();
        yield return LoadBuildComponents();

        yield return MainManager.CreateMsg("Load items SM...", 0.75f);
        LoadMainMenu();
        yield return null;

        LoadColonistNames();
        yield return null;
        LoadTerrainBlocks();
        yield return null;


        yield return MainManager.CreateMsg("Load technologies...", 0.78f);
        LoadJsonTechnologyPanels();
        yield return null;
        LoadJsonTechnologyPoints();
        yield return null;
        LoadJsonTchnologyFields();
        yield return null;

        yield return MainManager.CreateMsg("Load attributes...", 0.8f);
        LoadJsonSkills();
        yield return null;
        LoadJsonTraits();
        yield return null;
        LoadJsonExpectations();
        yield return null;


        LoadJsonAIGroupContainers();
        yield return null;

        // Break-down infos must load before LoadJsonAIPlayers below, which throws if a player's
        // break-down key is not already in AIPlayerManager.AIPlayerMentalBreakDownInfosFull.
        LoadJsonAIPlayerContainers();
        yield return null;

        LoadJsonAIEvents();
        yield return null;

        LoadJsonAIEndEvents();
        yield return null;

        LoadJsonAIPlayers();
        yield return null;

        LoadJsonAIDialogs();
        yield return null;

        LoadJsonAITradesPrices();
        yield return null;
        LoadJsonAITradesBarter();
        yield return null;
        LoadJsonAITradesDirect();
        yield return null;
        LoadJsonAIQuestsAnimalInfos();
        yield return null;

        LoadJsonAIQuests();
        yield return null;

        LoadJsonAIQuestsCreateInfos();
        yield return null;

        LoadJsonAIGroups();
        yield return null;

        LoadJsonAINests();
        yield return null;
        LoadJsonAIDefends();
        yield return null;
        LoadJsonAIAttacks();
        yield return null;
        LoadJsonAIHerds();
        yield return null;
        LoadJsonAIAchievements();
        yield return null;
        LoadJsonAIRadioMessages();
        yield return null;

        LoadPictureInfos();
        yield return null;

        LoadTutorial();
        yield return null;

        LoadJsonUI();
        // Runs only after every loader above has finished, so it sees all the loaded data.
        AINpcCreateManager.CHECK_ALL_STUFF_AFTER_LOAD();
    }


    #region RESOURCES
    /// <summary>
    /// Sets both shared fields as a side effect and returns Application.dataPath + LOC_RES_FOLDER +
    /// path. Example: "sfx/sfx.json" stores CURRENT_PATH "sfx/sfx.json" and
    /// CURRENT_LOCATION_FILE_RES "sfx/".
    /// </summary>
    static string CreatePath(string path) {
        CURRENT_PATH = path;
        CURRENT_LOCATION_FILE_RES = TrimFolder(path);
        return Application.dataPath + LOC_RES_FOLDER + path;
    }

    /// <summary>
    /// Removes characters from the end until the last one is '/', and keeps that slash. The index
    /// always points at the current last character, because each pass shortens the string by one
    /// and lowers a by one. Example: "weather/weather.json" loses "weather.json" and returns
    /// "weather/"; a path with no '/' shrinks to an empty string.
    /// </summary>
    static string TrimFolder(string path) {
        for(int a = path.Length - 1; a >= 0; a--) {
            if (path[a] == '/') break;
            path = path.Remove(path.Length - 1);
        }
        return path;
    }
    #endregion

    /// <summary>
    /// The name is relative to the JSON file's folder: a key "clips/step" read from sfx.json
    /// becomes "sfx/clips/step". A missing clip is logged and returned as null, and the caller
    /// decides whether that is fatal: LoadJsonBGM throws, while LoadJsonSFX keeps the null.
    /// </summary>
    static AudioClip LoadAudioClip(string path) {
        path = CURRENT_LOCATION_FILE_RES + path;
        var result = Resources.Load<AudioClip>(path);

        if (result == null) {
            Log.Writeln(Log.ERR_LI, "Can't load audioclip: " + path);
        }

        return result;
    }

    /// <summary>
    /// Unless isThrowException is true, each sprite that fails to load becomes a null entry, so the
    /// result always has the same count and order as paths.
    /// </summary>
    static List<Sprite> LoadSprites(List<string> paths, bool isThrowException = false) {
        var sps = new List<Sprite>();

        foreach(string s in paths) {
            sps.Add(LoadSprite(s, isThrowException));
        }

        return sps;
    }

    /// <summary>
    /// A path that TDemoConverter calls invalid returns null before loading, with no log and no
    /// exception even when isThrowException is true. Only a failed Resources.Load obeys that flag.
    /// </summary>
    static Sprite LoadSprite(string path, bool isThrowException = false) {
        path = CURRENT_LOCATION_FILE_RES + path;

        if (MainManager.TDemoConverter.IsPathInvalid(path)) return null;
        var result = Resources.Load<Sprite>(path);

        if (result == null) {
            Log.Writeln(Log.ERR_LI, "Can't load sprite: " + path);

            if (isThrowException) {
                throw new System.Exception("Cannot load sprite " + path);
            }
        }

        return result;

    }

    /// <summary>
    /// Works like LoadSprite but has no TDemoConverter check. With isThrowException false, a
    /// failure only logs and returns null.
    /// </summary>
    static Texture2D LoadTexture2D(string path, bool isThrowException = false) {
        path = CURRENT_LOCATION_FILE_RES + path;
        var result = Resources.Load<Texture2D>(path);

        if (result == null) {
            Log.Writeln(Log.ERR_LI, "Can't load texture2D: " + path);

            if (isThrowException) {
                throw new System.Exception("Cannot load texture2D " + path);
            }
        }

        return result;
    }

    /// <summary>
    /// Always calls LoadTexture2D with isThrowException false, so failures become null entries and
    /// the list keeps the length and order of paths.
    /// </summary>
    static List<Texture2D> LoadTextures2D(List<string> paths) {
        var sps = new List<Texture2D>();

        foreach(string s in paths) {
            sps.Add(LoadTexture2D(s));
        }

        return sps;
    }

    /// <summary>
    /// A null or empty name returns null before the folder is put in front. After that step the
    /// path would be the non-empty folder string, such as "build/doors/", and the check could no
    /// longer catch it. Paths that TDemoConverter rejects return null without a log.
    /// </summary>
    static GameObject LoadPrefab(string path) {
        if (string.IsNullOrEmpty(path)) return null;
        path = CURRENT_LOCATION_FILE_RES + path;

        if (MainManager.TDemoConverter.IsPathInvalid(path)) {
            return null;
        }

        var result = Resources.Load<GameObject>(path);

        if(result == null) {
            Log.Writeln(Log.ERR_LI, "Can't load prefab: " + path);
        }

        return result;
    }

    /// <summary>
    /// The success result of TryParseHtmlString is not checked, so the color from the out parameter
    /// is returned whether or not parsing worked.
    /// </summary>
    static Color LoadColor(string html) {
        ColorUtility.TryParseHtmlString(html, out var c);
        return c;
    }

    /// <summary>
    /// Builds the path like the other helpers; a failed load is logged and returns null, with no
    /// option to throw.
    /// </summary>
    static Mesh LoadMesh(string path) {
        path = CURRENT_LOCATION_FILE_RES + path;
        var result = Resources.Load<Mesh>(path);

        if (result == null) {
            Log.Writeln(Log.ERR_LI, "Can't load mesh: " + path);
        }

        return result;
    }

    /// <summary>
    /// isThrowException turns a missing material into an exception after the log line; otherwise
    /// null is returned.
    /// </summary>
    static Material LoadMaterial(string path, bool isThrowException = false) {
        path = CURRENT_LOCATION_FILE_RES + path;
        var result = Resources.Load<Material>(path);

        if (result == null) {
            Log.Writeln(Log.ERR_LI, "Can't load material: " + path);

            if (isThrowException) {
                throw new System.Exception("Cannot load material " + path);
            }
        }

        return result;
    }

    /// <summary>
    /// Writes indented JSON in UTF-16 (Encoding.Unicode), unlike SaveStatistics and SaveInit, which
    /// use File.WriteAllText's default UTF-8.
    /// </summary>
    public static void SaveT<T>(T t, string destination) {
        string saveString = JsonUtility.ToJson(t, true);
        File.WriteAllText(destination, saveString, System.Text.Encoding.Unicode);
    }

    public static T LoadT<T>(string destination) {
        T a = default;

        // The value passed in is replaced by CURRENT_PATH, so the result depends on the last
        // CreatePath call, not on the argument.
        destination = CURRENT_PATH;

        // Resources.Load takes names without an extension, so "sfx/sfx.json" becomes "sfx/sfx".
        // Replace removes every ".json" in the string, not only the one at the end.
        destination = destination.Replace(".json", string.Empty);
        var textAsset = Resources.Load<TextAsset>(destination);
        a = JsonUtility.FromJson<T>(textAsset.text);
        return a;
    }


    /// <summary>
    /// Takes the running totals from AIStatisticsManager and overwrites statistics.json next to the
    /// data folder.
    /// </summary>
    public static void SaveStatisticsTotalFile() {
        string destination = Application.dataPath + LOC_STATISTICS;

        SaveStatistics(new JsonStatistics() {
            AIPlayerStatistic = AIStatisticsManager.AIPlayerStatisticTotal.Save()
        }, destination);
    }

    public static void SaveStatistics<T>(T t, string destination) {
        string saveString = JsonUtility.ToJson(t, true);
        File.WriteAllText(destination, saveString);
    }

    /// <summary>
    /// LoadStatistics makes sure a parsable file exists before returning, and the parsed
    /// AIPlayerStatistic is handed to the totals object's Load.
    /// </summary>
    static void LoadStatisticsFile() {
        string destination = Application.dataPath + LOC_STATISTICS;
        JsonStatistics s = LoadStatistics<JsonStatistics>(destination);
        AIStatisticsManager.AIPlayerStatisticTotal.Load(s.AIPlayerStatistic);
    }

    /// <summary>
    /// Works in two stages. An existing file is parsed, and if reading or parsing throws, the file
    /// is deleted. Then, if no file exists, whether it was missing from the start or was just
    /// deleted, a default is written and parsed. The second stage always writes a JsonStatistics,
    /// whatever T is, and then parses it as T.
    /// </summary>
    public static T LoadStatistics<T>(string destination) {
        T a = default;

        if (File.Exists(destination)) {
            try {
                string loadString = File.ReadAllText(destination);
                a = JsonUtility.FromJson<T>(loadString);
            }
            catch {
                File.Delete(destination);
            }
        }

        if (!File.Exists(destination)) {
            JsonStatistics js = new JsonStatistics();
            js.AIPlayerStatistic.Comment = "Caution! Modifying this file can lead to a deletion...";
            // File.Create returns an open stream; closing it releases the handle before
            // File.WriteAllText opens the same file.
            File.Create(destination).Close();
            SaveStatistics(js, destination);
            string loadString = File.ReadAllText(destination);
            a = JsonUtility.FromJson<T>(loadString);
        }


        return a;

    }


    /// <summary>
    /// Writes the current language, mode, settings, tutorial state and version markers to
    /// init.json. LoadInitFile calls it after reading, so the stored markers match the running
    /// build from then on.
    /// </summary>
    public static void SaveInitFile() {
        string destination = Application.dataPath + LOC_INIT;

        // SaveFilesAllowed goes through Settings.ConvertVersionNum, the same conversion
        // LoadInitFile uses when it compares against the stored value.
        SaveInit(new JsonInit() {
            Language = LanguageManager.GetLanguageFolder(LanguageManager.CurrentLanguageType),
            Mode = Settings.IS_GAMEMODE ? "game" : "dev1234",
            IsDemo = Settings.IS_DEMOMODE,
            LastUpdate = Settings.LAST_UPDATE,
            SaveFileDelete = Settings.SAVEFILES_DELETEALL_MSG,
            SaveFilesAllowed = Settings.ConvertVersionNum(Settings.VERSION_SAVEFILES_ALLOWED),

            SaveSettings = JsonInit.Convert(),
            SaveTutorial = JsonInit.ConvertTutorial(),

            IsLanguageSelectOnStart = Settings.IS_LANGUAGESELECT_START

        }, destination);
    }

    /// <summary>
    /// Creates init.json with defaults if needed, then takes only the language-selection flag from
    /// it; the full read happens later in LoadInitFile.
    /// </summary>
    public static void LoadLanguageInit() {
        string destination = Application.dataPath + LOC_INIT;
        CreateInitIfNotExists(destination);

        destination = Application.dataPath + LOC_INIT;
        destination.Replace(".json", string.Empty);
        JsonInit j = LoadInit<JsonInit>(destination);
        Settings.IS_LANGUAGESELECT_START = j.IsLanguageSelectOnStart;
    }

    static void LoadInitFile() {
        // updates.json is created from JsonInitUpdate defaults when missing; its UpdateDate later
        // decides SAVE_IS_UPDATE_COMING.
        string destination2 = Application.dataPath + LOC_UPDATES;
        CreateInitUpdateIfNotExists(destination2);
        destination2 = Application.dataPath + LOC_UPDATES;
        destination2.Replace(".json", string.Empty);
        JsonInitUpdate jup = LoadInit<JsonInitUpdate>(destination2);

        string destination = Application.dataPath + LOC_INIT;
        CreateInitIfNotExists(destination);

        destination = Application.dataPath + LOC_INIT;
        destination.Replace(".json", string.Empty);
        JsonInit j = LoadInit<JsonInit>(destination);

        LanguageManager.InitLanguageType(j.Language, false);
        Settings.INIT_GAME_MODE(j.Mode);
        Settings.SET_DEMO(j.IsDemo);
        Settings.LAST_UPDATE = j.LastUpdate;
        // A mismatch between the stored marker and the build's constant sets the flag. If
        // init.json holds the same SaveFileDelete value as SAVEFILES_DELETEALL_MSG,
        // SAVE_IS_DELETEALL is false; a freshly created init.json leaves SaveFileDelete at its
        // type default, so the flag is true unless the constant equals that default.
        Settings.SAVE_IS_DELETEALL = Settings.SAVEFILES_DELETEALL_MSG != j.SaveFileDelete;
        Settings.SAVE_IS_ALLOWED_UPDATE = Settings.ConvertVersionNum(Settings.VERSION_SAVEFILES_ALLOWED) != j.SaveFilesAllowed;
        JsonInit.SetSettings(j.SaveSettings);
        JsonInit.SetTutorial(j.SaveTutorial);
        Settings.SAVE_NEXT_UPDATE = jup.UpdateDate;
        // A null or empty UpdateDate means no update is announced.
        Settings.SAVE_IS_UPDATE_COMING = !string.IsNullOrEmpty(Settings.SAVE_NEXT_UPDATE);

        // Writing back stores the build's current markers, so the two mismatch flags above are
        // true only on the first start after a marker changes.
        SaveInitFile();



    }

    public static void SaveInit<T>(T t, string destination) {
        string saveString = JsonUtility.ToJson(t, true);
        File.WriteAllText(destination, saveString);
    }

    /// <summary>
    /// A missing file gives default(T), which is null for class types. Parse errors are not caught
    /// here, so they reach the caller; CheckIfInitIsCorrupted is the caller that catches them.
    /// </summary>
    public static T LoadInit<T>(string destination) {
        T a = default;

        if (File.Exists(destination)) {
            string loadString = File.ReadAllText(destination);
            a = JsonUtility.FromJson<T>(loadString);
        }

        return a;

    }

    /// <summary>
    /// A missing file does not count as corrupted. When parsing throws (an empty file too), the flag
    /// is set and the file is deleted, so the next CreateInitIfNotExists writes fresh defaults.
    /// </summary>
    public static bool CheckIfInitIsCorrupted() {

        var destination = Application.dataPath + LOC_INIT;

        try {
            if (!File.Exists(destination)) return false;
            destination.Replace(".json", string.Empty);
            var j = LoadInit<JsonInit>(destination);
            // A file that exists but parses to null takes the same path as a parse error, so it is
            // deleted too.
            if (j == null) throw new ArgumentException("Init file is empty");
        }
        catch {
            // This method only ever sets the flag to true; nothing here resets it.
            Settings.SAVE_IS_CORRUPTED_INIT = true;
            File.Delete(destination);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Defaults for a first start are English, game mode and the language prompt on. Every other
    /// JsonInit field keeps its type default, which LoadInitFile then compares with the build's
    /// markers.
    /// </summary>
    static void CreateInitIfNotExists(string destination) {

        if (!File.Exists(destination)) {
            JsonInit j = new JsonInit() {
                Language = "en",
                Mode = "game",
                IsLanguageSelectOnStart = true
            };
            File.Create(destination).Close();
            SaveInit(j, destination);
        }
    }

    /// <summary>
    /// Writes a JsonInitUpdate with only its type defaults when the file is missing.
    /// </summary>
    static void CreateInitUpdateIfNotExists(string destination) {

        if (!File.Exists(destination)) {
            JsonInitUpdate j = new JsonInitUpdate();
            File.Create(destination).Close();
            SaveInit(j, destination);
        }
    }




    /// <summary>
    /// Each entry is turned into a runtime info by JsonSFXInfo.Convert and registered with
    /// AudioManager. No asset is loaded here, so the method does not yield.
    /// </summary>
    static void LoadJsonSFXInfo() {
        string dest = CreatePath(LOC_SFX_INFO);
        var sfxs = LoadT<JsonSFXInfoContainer>(dest);

        foreach(var jbgm in sfxs.JsonSFXInfos) {
            var tbgml = JsonSFXInfo.Convert(jbgm);
            AudioManager.LoadTSfxInfo(tbgml);
            Log.Writeln("Loaded Sfx Info: " + tbgml.Key);
        }
    }


    /// <summary>
    /// Loads one track per frame. A missing clip throws and ends the coroutine, unlike LoadJsonSFX,
    /// which registers an entry with a null clip.
    /// </summary>
    static IEnumerator LoadJsonBGM() {
        string dest = CreatePath(LOC_BGM);
        var jc = LoadT<JsonBGMContainer>(dest);

        foreach (var j in jc.JsonBGMs) {

            var tA = new TAudioClip() {
                Key = j.Key,
                AudioClip = LoadAudioClip(j.SFXKey)
            };

            if (tA.AudioClip == null) {
                throw new Exception("Cannot load background music: " + j.SFXKey);
            }

            // Keeps SFXKey next to the loaded clip wrapper; volume and fade values are copied
            // straight from the JSON.
            var t = new TBgmInfo() {
                Key = j.Key,
                SFXKey = j.SFXKey,
                TAudioClip = tA,
                Volume = j.Volume,
                FadeStart = j.FadeStart,
                FadeEnd = j.FadeEnd
            };

            AudioManager.LoadTBgmInfo(t);
            Log.Writeln("Loaded Background Music: " + t.Key);
            yield return null;
        }
    }


    /// <summary>
    /// Each clip name resolves against "sfx/" and is registered under its Key, one clip per frame.
    /// </summary>
    static IEnumerator LoadJsonSFX() {
        string dest = CreatePath(LOC_SFX);
        var jc = LoadT<JsonSFXContainer>(dest);

        foreach (var j in jc.JsonSFXs) {

            var t = new TAudioClip() {
                Key = j.Key,
                AudioClip = LoadAudioClip(j.SFX)
            };

            AudioManager.LoadTAudioClip(t);
            Log.Writeln("Loaded Audio: " + t.Key);
            yield return null;
        }
    }




    /// <summary>
    /// Makes three passes over one file, in order: tech keys, general color containers, then the
    /// players. Each player's diplomacy is built from the file-wide connection list.
    /// </summary>
    static void LoadJsonAIPlayers() {

        var path = CreatePath(LOC_AIPLAYERS);

        var jc = LoadT<JsonAIPlayerContainer>(path);

        foreach(var a in jc.JsonAIPlayerTechKeys) {
            AIPlayerManager.LoadAIPlayerTechKey(new AIPlayerTechKey() {
                Key = a.Key,
                TechIDs = a.TechIDs
            });
        }


        foreach(var a2 in jc.JsonAIPlayerGeneralColorContainers) {
            var t = JsonAIPlayers.Convert(a2);
            AIPlayerManager.AddAIPlayerGeneralColorContainerFromItemLoader(t);
            Log.Writeln("Loaded AIPlayer MC: " + t.Title + " | " + t.Key);
        }

        foreach (var j in jc.JsonAIPlayers) {

            var t = new AIPlayer();

            t.Title = j.Title;
            t.DiplomacyID = j.DiplomacyID;
            t.OwnerID = j.OwnerID;
            t.IsPlayer = j.IsPlayer;
            t.IsNpcPlayer = j.IsNpcsPlayer;
            t.DefaultColonyName = j.DefaultColonyName;
            
            t.AIPlayerClothesColors = JsonAIPlayers.Convert(j.JsonAIPlayerClothesColors);
            t.AIPlayerMaterialContainer = JsonAIPlayers.Convert(j.JsonAIPlayerMaterialContainer);
            // Each player gets the whole JsonAIPlayerDiplomacyConnections list from the container,
            // together with the player itself.
            t.AIPlayerDiplomacyInfo.AddDiplomacyInfo(t, jc.JsonAIPlayerDiplomacyConnections);

            // The unqualified Convert is this class's overload for
            // JsonAIPlayerMentalBreakDownInfoKS; it copies only KeyInfo.
            t.AIPlayerMentalBreakDownInfoKS = Convert(j.AIPlayerMentalBreakDownInfoKS);

            // The key must name a set loaded earlier by LoadJsonAIPlayerContainers, which Init
            // runs first. An unknown key throws and stops the rest of the load.
            if(!AIPlayerManager.AIPlayerMentalBreakDownInfosFull.ContainsKey(t.AIPlayerMentalBreakDownInfoKS.KeyInfo)) {
                throw new Exception("AIPlayerMentalBreakDownInfosFull not found: " + t.AIPlayerMentalBreakDownInfoKS.KeyInfo);
            }

            AIPlayerManager.AddAIPlayerFromItemLoader(t);

            Log.Writeln("Loaded AIPlayer: " + t.Title + " | " + t.OwnerID);
        }
    }

    /// <summary>
    /// Reads the sets of mental break-down infos and hands each one, after conversion, to
    /// AIPlayerManager.LoadFromItemLoader.
    /// </summary>
    static void LoadJsonAIPlayerContainers() {

        string path = CreatePath(LOC_AIPLAYER_BREAKDOWNINFOS);

        var j = LoadT<JsonAIPlayerMentalBreakDownInfoContainer>(path);

        foreach(var jj in j.AIPlayerMentalBreakDownInfoFull) {
            var breakDownInfoFull = Convert(jj);
            AIPlayerManager.LoadFromItemLoader(breakDownInfoFull);

            Log.Writeln("Loaded AIPlayer BreakDownInfo: " + breakDownInfoFull.KeyThis);
        }


    }

    /// <summary>
    /// Builds the set entry by entry with the overload for a single info. Add is called on the new
    /// object's list without creating it, so the list must already exist when the object is
    /// constructed.
    /// </summary>
    public static AIPlayerMentalBreakDownInfoFull Convert(ItemLoader.JsonAIPlayerMentalBreakDownInfoFull j) {
        var breakDownInfoFull = new AIPlayerMentalBreakDownInfoFull() {
            KeyThis = j.KeyThis,
        };

        foreach (var jj in j.AIPlayerMentalBreakDownInfos) {
            breakDownInfoFull.AIPlayerMentalBreakDownInfos.Add(Convert(jj));
        }

        return breakDownInfoFull;
    }

    public static AIPlayerMentalBreakDownInfoKS Convert(ItemLoader.JsonAIPlayerMentalBreakDownInfoKS j) {
        return new AIPlayerMentalBreakDownInfoKS() {
            KeyInfo = j.KeyInfo,
        };
    }

    /// <summary>
    /// Probability entries are converted by the static Convert on the JSON type, not by an overload
    /// in this class; the target list must already exist, as above.
    /// </summary>
    public static AIPlayerMentalBreakDownInfo Convert(ItemLoader.JsonAIPlayerMentalBreakDownInfo j) {
        var info = new AIPlayerMentalBreakDownInfo() {
            AITechKey = j.AITechKey,
        };

        foreach (var jj in j.AIPlayerMentalBreakDownProbabilitys) {
            info.AIPlayerMentalBreakDownProbabilitys.Add(JsonAIPlayerMentalBreakDownInfo.Convert(jj));
        }

        return info;
    }

}
