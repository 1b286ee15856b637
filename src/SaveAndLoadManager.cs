/*
 * Saves and loads games, save patterns and the settings and statistics files as gzip-compressed
 * JSON in folders beside the Unity data folder. SaveGame snapshots the game into the thread*
 * fields on the main thread and starts SaveThread, which writes a .acdata and .achead pair.
 * UpdateSaveAndLoadManager, called repeatedly, picks up the finished thread through
 * UpdateSaveThreadStatus, lists the new save and selects it. It also runs the rotating autosave
 * and the debounced settings and statistics writes. Save patterns are separate files in their own
 * folder, kept in lists sorted newest first and addressed by CurrentSavePatternIndex into those
 * sorted lists.
 */
using System.IO;
using System.Threading;
using System.IO.Compression;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Collections;

/// <summary>
/// Static hub for save games, save patterns and the debounced settings and statistics writes. All
/// members are used from the main thread except SaveThread, which only reads the thread* fields
/// that SaveGame filled in before starting it, and drops threadSaveHead when the save fails.
/// </summary>
public static class SaveAndLoadManager
{
    /// <summary>
    /// Each location is appended to Application.dataPath, so the "/../" prefix puts the saves
    /// folder next to the data folder rather than inside it.
    /// </summary>
    public const string LOC_SAVE_FOLDER = "/../saves/";
    public const string LOC_SAVE_FILES = "/../saves/savefiles/";
    public const string LOC_SAVE_PATTERNS = "/../saves/savepatterns/";

    /// <summary>
    /// A save game is two files with the same base name: a small head used to list and preview the
    /// save, and the full data file loaded only when the game is opened.
    /// </summary>
    public const string END_SHEAD = ".achead"; // SaveHead
    public const string END_SDATA = ".acdata"; // SaveData
    public const string END_PCOLONISTS = ".acpcol"; // SavePatternColonists
    public const string END_PSTARTITEMS = ".acpite"; // SavePatternStartItems

    public const string DEFAULT_INIT = "default.acinit";

    /// <summary>
    /// Pending flags for the debounced writes: while set, each update advances the matching
    /// cooldown timer, and one write happens when it expires.
    /// </summary>
    private static bool IsStatisticsSaveToDo = false;
    private static SyncTimerCoolDown SyncTimerStatisticsSave = new SyncTimerCoolDown(10f);
    private static bool IsInitSaveToDo = false;
    private static SyncTimerCoolDown SyncTimerInitSave = new SyncTimerCoolDown(3f);

    /// <summary>
    /// Turned back on by ReInitAutoSave; when false, UpdateAutoSave skips autosaves entirely.
    /// </summary>
    private static bool isAutoSaveEnabled = true;
    
    /// <summary>
    /// Cycles 0, 1, 2, so at most three autosave slots per world exist and the oldest slot is
    /// overwritten next.
    /// </summary>
    private static int lastAutoSaveNumber = 0;
    
    public static string CurrentSavePatternName = null;
    /// <summary>
    /// Index into the sorted pattern lists; -1 or any index past the end makes the load and delete
    /// methods return without doing anything.
    /// </summary>
    public static int CurrentSavePatternIndex = -1;
    public static List<SavePatternPlayerNetworkColors> SavePatternPlayerNetworkColors = new List<SavePatternPlayerNetworkColors>();
    public static List<SavePatternColonists> SavePatternsColonists = new List<SavePatternColonists>();
    public static List<SavePatternStartItems> SavePatternsStartItems = new List<SavePatternStartItems>();

    #region save files

    public static List<SaveFileInfo> SaveFileInfos = new List<SaveFileInfo>();
    public static SaveFileInfo CurrentSaveFileInfo = null;
    public static SaveData CurrentSaveData = null;
    public static string CurrentSaveFileName = null;
    
    /// <summary>
    /// Snapshot handed from SaveGame to SaveThread; it is filled before the thread starts and
    /// cleared by UpdateSaveThreadStatus only after the thread reports it is finished.
    /// </summary>
    private static SaveData threadSaveData;
    private static SaveHead threadSaveHead;
    private static string threadSaveName;
    private static string threadPath;

    public enum SAVE_MODE
    {
        DEFAULT,
        AUTO,
        QUICK,
        EXIT
    }

    private static Thread saveThread = null;
    public static bool IsSaving = false;
    /// <summary>
    /// Set false by SaveGame just before the worker starts, and set true by SaveThread on both
    /// success and failure, so UpdateSaveThreadStatus always gets to finish a started save.
    /// </summary>
    private static bool treadIsSavingFinished = true;

    #endregion

    #region init

    /// <summary>
    /// Folders must exist before the pattern reloads run, because DirectoryInfo.GetFiles throws on
    /// a missing directory. SAVE_IS_CREATED_NEW_FOLDER is raised only for the saves and savefiles
    /// folders, not for the patterns folder.
    /// </summary>
    public static void Init()
    {
        if(!Directory.Exists(Application.dataPath + LOC_SAVE_FOLDER))
        {
            Settings.SAVE_IS_CREATED_NEW_FOLDER = true;
            Directory.CreateDirectory(Application.dataPath + LOC_SAVE_FOLDER);
        }

        if (!Directory.Exists(Application.dataPath + LOC_SAVE_FILES))
        {
            Settings.SAVE_IS_CREATED_NEW_FOLDER = true;
            Directory.CreateDirectory(Application.dataPath + LOC_SAVE_FILES);
        }

        if (!Directory.Exists(Application.dataPath + LOC_SAVE_PATTERNS))
        {
            Directory.CreateDirectory(Application.dataPath + LOC_SAVE_PATTERNS);
        }

        // Reload save patterns
        ReloadSavePatternsColonists();
        ReloadSavePatternsStartItems();
    }

    #endregion

    #region update

    /// <summary>
    /// Thread status is checked before the autosave, so a save that finished this frame clears
    /// IsSaving before UpdateAutoSave tests it.
    /// </summary>
    public static void UpdateSaveAndLoadManager()
    {
        // Update save thread:
        UpdateSaveThreadStatus();

        // Update autosave:
        UpdateAutoSave();

        // Update init save:
        UpdateInitSave();

        // Update statistics save:
        UpdateStatisticsSave();
    }

    #endregion

    #region statistics

    /// <summary>
    /// Calls SetMin on the cooldown. Repeated requests before it expires therefore collapse into
    /// the single pending write done by UpdateStatisticsSave.
    /// </summary>
    public static void SetSaveStatisticsToDo()
    {
        IsStatisticsSaveToDo = true; // Must be first because it has an update inside !
        SyncTimerStatisticsSave.SetMin();
    }

    private static void UpdateStatisticsSave()
    {
        if (!IsStatisticsSaveToDo) { return; }

        SyncTimerStatisticsSave.UpdateAsync();
        if (SyncTimerStatisticsSave.Check())
        {
            SaveStatistics();
        }
    }

    /// <summary>
    /// Clears the pending flag, so a save forced by SaveGame also cancels any debounced statistics
    /// write still waiting.
    /// </summary>
    public static void SaveStatistics()
    {
        IsStatisticsSaveToDo = false;
        ItemLoader.SaveStatisticsTotalFile();
        Log.Writeln(Log.INFO, "Statistics saved");
    }

    #endregion

    #region init

    /// <summary>
    /// Same debounce pattern as the statistics write, with a 3 second cooldown instead of 10.
    /// </summary>
    public static void SetSaveInitToDo()
    {
        IsInitSaveToDo = true; // Must be first because it has an update inside !
        SyncTimerInitSave.SetMin();
    }

    private static void UpdateInitSave()
    {
        if (!IsInitSaveToDo) { return; }

        SyncTimerInitSave.UpdateAsync();
        if (SyncTimerInitSave.Check())
        {
            IsInitSaveToDo = false;
            ItemLoader.SaveInitFile();
            Log.Writeln(Log.INFO, "Settings saved");
        }
    }

    #endregion

    #region autosave
    public static void ReInitAutoSave()
    {
        isAutoSaveEnabled = true;
        NTTimeManager.ResetAutoSaveFromSettings();
    }

    /// <summary>
    /// Runs only on the server with a loaded scene. The request flag is cleared only once no save
    /// is running, so an autosave that arrives during another save waits for a later frame instead
    /// of being lost.
    /// </summary>
    private static void UpdateAutoSave()
    {
        if (!NTSettings.IS_SCENE_LOADED) { return; }

        if (!isAutoSaveEnabled) { return; }

        if (!NTSettings.IsServer()) { return; }

        if (NTTimeManager.IS_AUTOSAVE_TODO)
        {
            if (IsSaving) { return; }

            NTTimeManager.IS_AUTOSAVE_TODO = false;
            NTTimeManager.IS_AUTOSAVE_DONE = true;

            // Quick save
            string quickSaveName = CurrentSaveFileName;
            // SaveGame copies the name into threadSaveName and the head before returning, so
            // restoring the player's chosen name right afterwards does not change this save. For a
            // world "Vale" the names are Vale_AutoSave_0, _1, _2, then _0 again.
            CurrentSaveFileName = TerrainMapManager.WorldName + "_AutoSave_" + lastAutoSaveNumber;
            SaveGame(SAVE_MODE.AUTO);
            CurrentSaveFileName = quickSaveName;

            MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ResetButtonsSaveMode();

            lastAutoSaveNumber++;
            if(lastAutoSaveNumber == 3)
            {
                lastAutoSaveNumber = 0;
            }
        }

        // Im Hauptmenü und AutoSave Aus wird nicht AutoGesaved, auch nicht nähe Main Menü beim Laden

    }
    #endregion

    #region save general
    /// <summary>
    /// Uses DEFAULT mode with the fixed name WorldName_EmergencySave, so each emergency save
    /// replaces the previous one for that world.
    /// </summary>
    public static void SaveGameEmergency()
    {
        if (!NTSettings.IS_SCENE_LOADED) { return; }

        if (IsSaving) { return; }

        if (!NTSettings.IsServer()) { return; }

        // Quick save
        string emergencySaveName = CurrentSaveFileName;
        CurrentSaveFileName = TerrainMapManager.WorldName + "_EmergencySave";
        SaveGame(SAVE_MODE.DEFAULT);
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ResetButtonsSaveMode();
        CurrentSaveFileName = emergencySaveName;
    }

    /// <summary>
    /// The name is fixed to WorldName_QuickSave, so each quick save overwrites the last one; the
    /// player's typed name is put back afterwards.
    /// </summary>
    public static void SaveGameQuick()
    {
        if (!NTSettings.IS_SCENE_LOADED) { return; }

        if (IsSaving) { return; }

        if (!NTSettings.IsServer()) { return; }

        // Quick save
        string quickSaveName = CurrentSaveFileName;
        CurrentSaveFileName = TerrainMapManager.WorldName + "_QuickSave";
        SaveGame(SAVE_MODE.QUICK);
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ResetButtonsSaveMode();
        CurrentSaveFileName = quickSaveName;
    }

    /// <summary>
    /// Uses EXIT mode and the name WorldName_OnExit. The save is written by the background thread,
    /// so this call returns before the files exist.
    /// </summary>
    public static void SaveGameExit()
    {
        if (!NTSettings.IS_SCENE_LOADED) { return; }

        if (IsSaving) { return; }

        if (!NTSettings.IsServer()) { return; }

        // Auto save
        string exitSaveName = CurrentSaveFileName;
        CurrentSaveFileName = TerrainMapManager.WorldName + "_OnExit";
        SaveGame(SAVE_MODE.EXIT);
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ResetButtonsSaveMode();
        CurrentSaveFileName = exitSaveName;
    }
    #endregion

    #region save pattern

    /// <summary>
    /// Rejects null, empty and any name containing a character the platform forbids in file names,
    /// because the name becomes the file name directly.
    /// </summary>
    public static bool IsCurrentSavePatternNameValid()
    {
        bool valid = !string.IsNullOrEmpty(CurrentSavePatternName) && CurrentSavePatternName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        return valid;
    }

    #region colonists

    /// <summary>
    /// Captures exactly MAX_START_NPCS_COUNT start NPCs from the menu and overwrites any pattern
    /// file with the same name.
    /// </summary>
    public static void SaveSavePatternColonists()
    {
        string destination = UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS + CurrentSavePatternName + END_PCOLONISTS;

        SavePatternColonists savePatternColonists = new SavePatternColonists();
        savePatternColonists.Name = CurrentSavePatternName;
        savePatternColonists.SaveTime = System.DateTime.Now.Ticks;

        savePatternColonists.SaveNpcInitInfos = new SaveNpcInitInfo[NpcMainManager.MAX_START_NPCS_COUNT];
        for (int i = 0; i < NpcMainManager.MAX_START_NPCS_COUNT; i++)
        {
            savePatternColonists.SaveNpcInitInfos[i] = NpcMainManager.NpcMainMenuInitInfos[i].NpcInitInfo.Save();
        }

        // Save
        SaveT(savePatternColonists, destination);

        // Add
        SavePatternsColonists.Remove(CheckSavePatternColonistsExists());
        SavePatternsColonists.Add(savePatternColonists);
        SortSavePattersColonists();
    }

    public static void LoadSavePatternColonists()
    {
        // CurrentSavePatternIndex refers to the sorted list, so it must be re-chosen after any
        // save or reload reorders it.
        if (CurrentSavePatternIndex < 0 || SavePatternsColonists.Count <= CurrentSavePatternIndex) { return; }

        // Load
        NpcMainManager.LoadStartNpcs(SavePatternsColonists[CurrentSavePatternIndex].SaveNpcInitInfos);
        
        // Update Menu
        NpcMainManager.ReInitMenu();
    }

    public static void DeleteSavePatternColonists()
    {
        if (CurrentSavePatternIndex < 0 || SavePatternsColonists.Count <= CurrentSavePatternIndex) { return; }

        // Delete
        string destination = UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS + SavePatternsColonists[CurrentSavePatternIndex].Name + END_PCOLONISTS;
        // The list entry is removed before the file is deleted, and the slots are rebuilt so
        // indexes shown in the UI match the shortened list.
        SavePatternsColonists.RemoveAt(CurrentSavePatternIndex);
        DeleteT(destination);
        MainManager.UIManager.UIMainSavePatternPanelScript.ReInitSaveSlots();
    }

    /// <summary>
    /// Matches by exact, case-sensitive name and returns the first hit or null.
    /// </summary>
    public static SavePatternColonists CheckSavePatternColonistsExists()
    {
        foreach (SavePatternColonists savePatternColonists in SavePatternsColonists)
        {
            if (savePatternColonists.Name == CurrentSavePatternName)
            {
                return savePatternColonists;
            }
        }
        return null;
    }

    /// <summary>
    /// Shares the patterns folder with start-item files and tells them apart by extension. A file
    /// that fails to read or parse is skipped by the empty catch, and a name shorter than the
    /// extension also throws in CheckEnding and is skipped.
    /// </summary>
    public static void ReloadSavePatternsColonists()
    {
        SavePatternsColonists.Clear();

        DirectoryInfo dir = new DirectoryInfo(UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS);
        FileInfo[] info = dir.GetFiles();

        foreach (FileInfo f in info)
        {
            try
            {
                string destination = UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS + f.Name;

                if (!CheckEnding(destination, END_PCOLONISTS)) { continue; }

                SavePatternColonists savePatternColonists = LoadT<SavePatternColonists>(destination);

                if (savePatternColonists != null)
                {
                    SavePatternsColonists.Add(savePatternColonists);
                }
            }
            catch{}
        }

        SortSavePattersColonists();
    }

    private static void SortSavePattersColonists()
    {
        // Comparing y to x sorts by SaveTime descending, so the most recently saved pattern is at
        // index 0.
        SavePatternsColonists.Sort((SavePatternColonists x, SavePatternColonists y) => y.SaveTime.CompareTo(x.SaveTime));
    }

    #endregion

    #region start items

    /// <summary>
    /// Stores every current start item unit, so the array length follows StartItemUnits.Count,
    /// which may be zero.
    /// </summary>
    public static void SaveSavePatternStartItems()
    {
        string destination = UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS + CurrentSavePatternName + END_PSTARTITEMS;

        SavePatternStartItems savePatternStartItems = new SavePatternStartItems();
        savePatternStartItems.Name = CurrentSavePatternName;
        savePatternStartItems.SaveTime = System.DateTime.Now.Ticks;

        savePatternStartItems.SaveItemUnits = new SaveItemUnitResource[NpcMainManager.StartItemUnits.Count];
        for (int i = 0; i < NpcMainManager.StartItemUnits.Count; i++)
        {
            savePatternStartItems.SaveItemUnits[i] = SaveItemUnitResource.ConvertFrom(NpcMainManager.StartItemUnits[i]);
        }

        // Save
        SaveT(savePatternStartItems, destination);

        // Add
        SavePatternsStartItems.Remove(CheckSavePatternStartItemsExists());
        SavePatternsStartItems.Add(savePatternStartItems);
        SortSavePattersStartItems();
    }

    public static void LoadSavePatternStartItems()
    {
        if (CurrentSavePatternIndex < 0 || SavePatternsStartItems.Count <= CurrentSavePatternIndex) { return; }

        // Load
        NpcMainManager.ReloadStartItems(SavePatternsStartItems[CurrentSavePatternIndex].SaveItemUnits);

        // Update Menu
        NpcMainManager.ReInitMenu();
    }

    public static void DeleteSavePatternStartItems()
    {
        if (CurrentSavePatternIndex < 0 || SavePatternsStartItems.Count <= CurrentSavePatternIndex) { return; }

        // Delete
        string destination = UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS + SavePatternsStartItems[CurrentSavePatternIndex].Name + END_PSTARTITEMS;
        SavePatternsStartItems.RemoveAt(CurrentSavePatternIndex);
        DeleteT(destination);
        MainManager.UIManager.UIMainSavePatternPanelScript.ReInitSaveSlots();
    }

    public static SavePatternStartItems CheckSavePatternStartItemsExists()
    {
        foreach (SavePatternStartItems savePatternStartItems in SavePatternsStartItems)
        {
            if (savePatternStartItems.Name == CurrentSavePatternName)
            {
                return savePatternStartItems;
            }
        }
        return null;
    }

    public static void ReloadSavePatternsStartItems()
    {
        SavePatternsStartItems.Clear();

        DirectoryInfo dir = new DirectoryInfo(UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS);
        FileInfo[] info = dir.GetFiles();

        foreach (FileInfo f in info)
        {
            try
            {
                string destination = UnityEngine.Application.dataPath + LOC_SAVE_PATTERNS + f.Name;

                if (!CheckEnding(destination, END_PSTARTITEMS)) { continue; }

                SavePatternStartItems savePatternStartItems = LoadT<SavePatternStartItems>(destination);

                if (savePatternStartItems != null)
                {
                    SavePatternsStartItems.Add(savePatternStartItems);
                }
            }
            catch { }
        }

        SortSavePattersStartItems();
    }

    private static void SortSavePattersStartItems()
    {
        SavePatternsStartItems.Sort((SavePatternStartItems x, SavePatternStartItems y) => y.SaveTime.CompareTo(x.SaveTime));
    }

    #endregion

    #endregion

    #region save game

    /// <summary>
    /// Tells the UI whether CurrentSaveFileName matches a listed save by exact, case-sensitive
    /// name; files not in SaveFileInfos are not detected.
    /// </summary>
    public static bool CheckOfOverwriteExistingFile()
    {
        foreach (SaveFileInfo info in SaveFileInfos)
        {
            if (info.SaveHead.Name == CurrentSaveFileName)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsCurrentFileNameValid()
    {
        bool valid = !string.IsNullOrEmpty(CurrentSaveFileName) && CurrentSaveFileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        return valid;
    }

    /// <summary>
    /// Runs on the worker thread. The data file is written first so its compressed and uncompressed
    /// sizes can be stored in the head. The head is written last, and the listing scans for heads.
    /// FileSizeD is the JSON string's character count, not a byte count.
    /// </summary>
    public static void SaveThread()
    {
        try
        {
            // Save data file:
            string destination = threadPath + LOC_SAVE_FILES + threadSaveName + END_SDATA;

            string saveString = JsonUtility.ToJson(threadSaveData);
            byte[] compressedSaveString = Compress(saveString);

            using (var saveFile = new FileStream(destination, FileMode.Create))
            {
                saveFile.Write(compressedSaveString, 0, compressedSaveString.Length);
            }

            // Refresh threadSaveHead:
            threadSaveHead.FileSizeC = compressedSaveString.Length;
            threadSaveHead.FileSizeD = saveString.Length;

            // Save head file:
            destination = threadPath + LOC_SAVE_FILES + threadSaveName + END_SHEAD;
            SaveT(threadSaveHead, destination);
        }
        catch (Exception e)
        {
            // A file that could not be written is no save: the head is dropped, so nothing is listed.
            Log.Writeln(Log.ERROR, "Game could not be saved: " + e.Message);
            threadSaveHead = null;
        }

        treadIsSavingFinished = true;
    }

    /// <summary>
    /// Does nothing until the worker has finished. A failed save is recognised by threadSaveHead
    /// being null and only releases IsSaving. A successful one replaces any listed entry with the
    /// same name, so overwriting a save never shows two slots.
    /// </summary>
    private static void UpdateSaveThreadStatus()
    {
        if (!treadIsSavingFinished || saveThread == null)
        {
            return;
        }

        if (threadSaveHead == null)
        {
            IsSaving = false;
            saveThread = null;
            return;
        }

        // If it is overwriting an existing SaveInfo, delete it:
        SaveFileInfo prevSaveInfo = CheckIfSaveInfoExists(threadSaveName);
        if (prevSaveInfo != null)
        {
            SaveFileInfos.Remove(prevSaveInfo);
        }

        SaveFileInfo saveInfo = AddSaveFileInfo(threadSaveHead);


        IsSaving = false;
        saveThread = null;

        // Cleared only after the worker is done, so the thread never sees these fields change
        // while it is using them.
        threadSaveData = null;
        threadSaveHead = null;
        threadSaveName = null;
        threadPath = null;

        // Sort and reinit:
        SortSaveInfoList();

        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ReInitSaveLoadSlots();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ResetButtonsSaveMode();

        // The new save becomes the current selection, which also refreshes the save panel to show
        // it.
        SelectSaveFile(saveInfo);

        Log.Writeln(Log.LOAD, "Game succsesfully saved!");
        MainManager.UIManager.UISavingInfoPanelScript.SetSavingFinished();
    }

    public static void TryCreateSaveName(string name)
    {
        CurrentSaveFileName = name;
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.SetInputFieldText(CurrentSaveFileName);
    }

    /// <summary>
    /// Rejects a second save while one runs and any invalid name. The screenshot, the head and the
    /// full SaveData are built here on the calling thread, so the game state is captured at this
    /// moment and the worker only serialises and writes it.
    /// </summary>
    public static void SaveGame(SAVE_MODE saveMode = SAVE_MODE.DEFAULT)
    {
        if (CurrentSaveFileName == null) { return; }
        if (IsSaving) { return; }
        if (!IsCurrentFileNameValid()) { return; }

        // Extra save statistics
        SaveStatistics();

        // Set SavingInfoPanel:
        MainManager.UIManager.UISavingInfoPanelScript.SetSaving(saveMode);

        // Start Thread:
        threadSaveData = new SaveData();
        threadSaveHead = new SaveHead();
        threadSaveName = CurrentSaveFileName;
        threadPath = Application.dataPath;

        InitHead(threadSaveHead);
        InitData(threadSaveData);

        IsSaving = true;
        treadIsSavingFinished = false;
        saveThread = new Thread(SaveThread);
        saveThread.Start();

        Thread.Sleep(0);
    }

    private static SaveFileInfo CheckIfSaveInfoExists(string name)
    {
        foreach (SaveFileInfo info in SaveFileInfos)
        {
            if (info.SaveHead.Name == name)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// PlayTime adds the current session counter to the time already played before this session.
    /// Player entries follow the client dictionary's enumeration order, and the array length equals
    /// the client count.
    /// </summary>
    private static void InitHead(SaveHead saveHead)
    {
        saveHead.Name = CurrentSaveFileName;
        saveHead.Version = Settings.GetVersionStr();
        saveHead.WorldName = TerrainMapManager.WorldName;
        saveHead.RealTime = System.DateTime.Now.Ticks;
        saveHead.Date = NTTimeManager.GetDateRL() + " " + NTTimeManager.GetNowRL(); // Real date
        saveHead.Days = NTTimeManager.TimeAndDateString;

        saveHead.PlayTime = NTTimeManager.NTTimeAlways + NTTimeManager.NTTimeSavePlayed;

        // Stored as PNG bytes inside the head; AddSaveFileInfo turns them back into a sprite for
        // the save list.
        saveHead.ImageSave = MainManager.ScreenShotCam.TakeShotTexSave().EncodeToPNG();
        saveHead.ColonistsCount = NpcManager.NpcsMainPlayer.Count;
        saveHead.Sciences = MainManager.ScienceManager.GetCountResearchedSciences(0); // Player 0
        saveHead.MapSize = TerrainMapManager.CURRENT_MAP_SIZE;

        saveHead.SaveNTSettings = new SaveNTSettings();
        saveHead.SaveNTSettings.NTIdentityID = NTIdentityManager.NT_IDENTITY_ID;
        saveHead.SaveNTPlayers = new SaveNTPlayers[MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.NTClients.Count];
        saveHead.IsDemoSaveFile = Settings.IS_DEMOMODE;

        int i = 0;
        foreach (KeyValuePair<int, NTClient> item in MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.NTClients)
        {
            saveHead.SaveNTPlayers[i] = new SaveNTPlayers();
            saveHead.SaveNTPlayers[i].Name = item.Value.Name;
            saveHead.SaveNTPlayers[i].IndividualPlayerID = 0; // old
            saveHead.SaveNTPlayers[i].OwnerID = item.Value.ID;
            i++;
        }
    }

    private static void InitData(SaveData saveData)
    {
        SaveFunctions.CreateSaves(saveData);
    }
    #endregion

    #region load game initial
    /// <summary>
    /// Both branches rebuild the save list; with SAVE_IS_DELETEALL set the slots are also cleared
    /// once before the rescan, which then deletes too-old saves.
    /// </summary>
    public static IEnumerator InitSaveAndLoadManagerOnStart()
    {
        if (Settings.SAVE_IS_DELETEALL)
        {
            MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ReInitSaveLoadSlots();
            yield return ReloadSaveInfosMain();
        }
        else
        {
            yield return ReloadSaveInfosMain();
        }
    }

    /// <summary>
    /// Coroutine version of the scan used at startup: it yields a progress message after each save
    /// actually added, skips files of a too-old version and files whose demo flag does not match
    /// the running mode, and deletes too-old head and data pairs only when SAVE_IS_DELETEALL is
    /// set.
    /// </summary>
    public static IEnumerator ReloadSaveInfosMain()
    {
        SaveFileInfos.Clear();

        DirectoryInfo dir = new DirectoryInfo(UnityEngine.Application.dataPath + LOC_SAVE_FILES);
        FileInfo[] info = dir.GetFiles();

        int saveFileCount = 0;
        foreach (FileInfo f in info)
        {
            bool isSaveFileAdded = false;
            try 
            {
                string destination = UnityEngine.Application.dataPath + LOC_SAVE_FILES + f.Name;
                if (!CheckEnding(destination, END_SHEAD)) { continue; }

                SaveHead saveHead = LoadT<SaveHead>(destination);

                if (saveHead != null)
                {
                    // Check version number
                    string versionNumber = saveHead.Version;
                    if (!Settings.CHECK_VERSION_ABOVE(Settings.ConvertVersionStr(versionNumber), Settings.VERSION_SAVEFILES_ALLOWED))
                    {
                        if (Settings.SAVE_IS_DELETEALL)
                        {
                            // Delete File
                            File.Delete(destination);
                            // The data file path is derived by swapping the extension: "w.achead"
                            // becomes "w.acdata".
                            File.Delete(destination.Substring(0, destination.Length - END_SHEAD.Length) + END_SDATA);
                        }
                        continue;
                    }

                    if (Settings.IS_DEMOMODE && !saveHead.IsDemoSaveFile) { continue; }
                    if (!Settings.IS_DEMOMODE && saveHead.IsDemoSaveFile) { continue; }

                    // The listed name is taken from the file name rather than the stored Name
                    // field, so a renamed file still loads its matching data file. For example,
                    // "Vale_QuickSave.achead" gives "Vale_QuickSave".
                    saveHead.Name = f.Name.Substring(0, f.Name.Length - END_SHEAD.Length);
                    AddSaveFileInfo(saveHead);

                    isSaveFileAdded = true;
                    saveFileCount++;
                }
            }
            catch{}

            if (isSaveFileAdded)
            {
                yield return MainManager.CreateMsg("Load save files [" + saveFileCount + "]...", 0.9f);
            }
        }

        SortSaveInfoList();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ReInitSaveLoadSlots();
    }

    /// <summary>
    /// Synchronous rescan. Unlike ReloadSaveInfosMain it applies no version or demo filtering and
    /// keeps the Name stored inside each head.
    /// </summary>
    public static void ReloadSaveInfos()
    {
        SaveFileInfos.Clear();

        DirectoryInfo dir = new DirectoryInfo(UnityEngine.Application.dataPath + LOC_SAVE_FILES);
        FileInfo[] info = dir.GetFiles();

        foreach (FileInfo f in info)
        {
            try
            {
                string destination = UnityEngine.Application.dataPath + LOC_SAVE_FILES + f.Name;

                if (!CheckEnding(destination, END_SHEAD)) { continue; }

                SaveHead saveHead = LoadT<SaveHead>(destination);

                if (saveHead != null)
                {
                    AddSaveFileInfo(saveHead);
                }
            }
            catch{}
        }

        SortSaveInfoList();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ReInitSaveLoadSlots();
    }

    private static void SortSaveInfoList()
    {
        // Sorts by RealTime ticks descending, so the newest save is at index 0.
        SaveFileInfos.Sort((SaveFileInfo x, SaveFileInfo y) => y.SaveHead.RealTime.CompareTo(x.SaveHead.RealTime));
    }

    private static SaveFileInfo AddSaveFileInfo(SaveHead saveHead)
    {
        SaveFileInfo saveInfo = new SaveFileInfo();
        saveInfo.SaveHead = saveHead;

        // The 1x1 size is only a starting size; LoadImage resizes the texture to the decoded
        // image. The sprite covers the whole texture with a centred pivot at 100 pixels per unit.
        Texture2D tex = new Texture2D(1, 1);
        tex.LoadImage(saveHead.ImageSave);

        saveInfo.SpriteSave = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100.0f);

        SaveFileInfos.Add(saveInfo);

        return saveInfo;
    }

    /// <summary>
    /// Compares the last check.Length characters: "a.acdata" checked against ".achead" gives false.
    /// A string shorter than the extension makes Substring throw, which the reload loops catch and
    /// skip.
    /// </summary>
    private static bool CheckEnding(string msg, string check)
    {
        if(msg.Substring(msg.Length - check.Length, check.Length) != check)
        {
            return false;
        }

        return true;
    }

    public static void SelectSaveFile(SaveFileInfo saveInfo)
    {
        CurrentSaveFileInfo = saveInfo;
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ReInit(CurrentSaveFileInfo);
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.SelectSlot(CurrentSaveFileInfo);
    }

    /// <summary>
    /// Returns false when nothing is selected or the data file is missing, since LoadT returns null
    /// for a missing file. Corrupt data still throws from LoadT.
    /// </summary>
    public static bool LoadSaveFile()
    {
        if (CurrentSaveFileInfo == null) { return false; }

        string destination = UnityEngine.Application.dataPath + LOC_SAVE_FILES + CurrentSaveFileInfo.SaveHead.Name + END_SDATA;
        CurrentSaveData = LoadT<SaveData>(destination);

        if (CurrentSaveData == null) { return false; }

        return true;
    }

    /// <summary>
    /// Returns the raw compressed file bytes without decoding them; LoadFromData accepts exactly
    /// this gzip form.
    /// </summary>
    public static byte[] LoadSaveFileAsData()
    {
        if (CurrentSaveFileInfo == null) { return null; }

        string destination = UnityEngine.Application.dataPath + LOC_SAVE_FILES + CurrentSaveFileInfo.SaveHead.Name + END_SDATA;

        if (File.Exists(destination))
        {
            byte[] data = File.ReadAllBytes(destination);
            return data;
        }

        return null;
    }

    public static void LoadFromData(byte[] data)
    {
        string loadString = Decompress(data);
        CurrentSaveData = JsonUtility.FromJson<SaveData>(loadString);
    }

    #endregion

    #region json

    /// <summary>
    /// Every file written here is UTF-8 JSON wrapped in gzip, and FileMode.Create truncates any
    /// existing file with the same path.
    /// </summary>
    public static void SaveT<T>(T t, string destination)
    {
        string saveString = JsonUtility.ToJson(t);
        byte[] compressedSaveString = Compress(saveString);

        using (var saveFile = new FileStream(destination, FileMode.Create))
        {
            saveFile.Write(compressedSaveString, 0, compressedSaveString.Length);
        }
    }

    /// <summary>
    /// A missing file yields default(T), which is null for the save classes. A read, decompress or
    /// parse error propagates to the caller.
    /// </summary>
    public static T LoadT<T>(string destination)
    {
        var t = default(T);

        if (File.Exists(destination))
        {
            byte[] compressedSaveString = File.ReadAllBytes(destination);
            string loadString = Decompress(compressedSaveString);
            t = JsonUtility.FromJson<T>(loadString);
        }

        return t;
    }

    private static void DeleteT(string destination)
    {
        if (File.Exists(destination))
        {
            File.Delete(destination);
            Log.Writeln(Log.LOAD, "File deleted: " + destination);
        }
    }

    #endregion

    /// <summary>
    /// Copies in 4096-byte chunks until Read returns 0, which marks the end of the source stream.
    /// </summary>
    public static void CopyTo(Stream src, Stream dest)
    {
        byte[] bytes = new byte[4096];

        int cnt;

        while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
        {
            dest.Write(bytes, 0, cnt);
        }
    }

    public static byte[] Compress(string str)
    {
        // Compress and Decompress must keep using the same encoding.
        var bytes = Encoding.UTF8.GetBytes(str);
        using (var msi = new MemoryStream(bytes))
        using (var mso = new MemoryStream())
        {
            // The GZipStream must be disposed before ToArray, because disposing writes the final
            // gzip block and footer; reading mso earlier would give a truncated archive.
            using (var gs = new System.IO.Compression.GZipStream(mso, System.IO.Compression.CompressionMode.Compress))
            {
                CopyTo(msi, gs);
            }
            return mso.ToArray();
        }
    }

    public static string Decompress(byte[] bytes)
    {
        using (var msi = new MemoryStream(bytes))
        using (var mso = new MemoryStream())
        {
            // The gzip stream is disposed before the bytes are read back, so the whole payload has
            // been copied into mso first.
            using (var gs = new GZipStream(msi, CompressionMode.Decompress))
            {
                CopyTo(gs, mso);
            }
            return Encoding.UTF8.GetString(mso.ToArray());
        }
    }

    /// <summary>
    /// Removes the listed entry and deletes both the head and the data file; a missing file is
    /// simply skipped. Selecting null then clears the current selection in the panel.
    /// </summary>
    public static void DeleteSaveFile()
    {
        if (CurrentSaveFileInfo == null) { return; }

        SaveFileInfo prevSaveInfo = CheckIfSaveInfoExists(CurrentSaveFileInfo.SaveHead.Name);
        if (prevSaveInfo != null)
        {
            SaveFileInfos.Remove(prevSaveInfo);
        }

        string destination = UnityEngine.Application.dataPath + LOC_SAVE_FILES + CurrentSaveFileInfo.SaveHead.Name + END_SHEAD;
        DeleteT(destination);

        destination = UnityEngine.Application.dataPath + LOC_SAVE_FILES + CurrentSaveFileInfo.SaveHead.Name + END_SDATA;
        DeleteT(destination);

        SelectSaveFile(null);
    }

}
