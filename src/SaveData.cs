/*
 * Plain containers that JsonUtility serialises into the head and data files. SaveFileInfo only
 * pairs a loaded head with its preview sprite at runtime and is not written to disk. The
 * map-dependent SaveData members start as null until they are filled, while the map-independent
 * ones are created empty.
 */
using System;
using System.IO.Compression;
using System.Collections.Generic;
using UnityEngine;

// Save and Load
public class SaveFileInfo
{
    public SaveHead SaveHead;
    public Sprite SpriteSave;
}

[Serializable]
public class SaveHead
{
    public string Name;
    public byte[] ImageSave;
    public string Version;
    public string WorldName;
    public long RealTime;
    public long PlayTime;
    public string Date;
    public int ColonistsCount;
    public string Days;

    public TerrainMapManager.MAPSIZE MapSize;

    public int Sciences;

    /// <summary>
    /// FileSizeD is the JSON character count and FileSizeC the compressed byte count, both set by
    /// the save thread.
    /// </summary>
    public long FileSizeD;
    public long FileSizeC;

    public SaveNTSettings SaveNTSettings;
    public SaveNTPlayers[] SaveNTPlayers;

    public bool IsDemoSaveFile;
}

[Serializable]
public class SaveData
{
    // Map-Dependent
    public SaveGeneralProperties SaveGeneralProperties;
    public SaveTerrain SaveTerrain;
    public SaveTerrainZones SaveTerrainZones;
    public SaveItemContainers SaveItemContainersB;
    public SaveCreatures SaveCreatures;
    public SaveBuildComponents SaveBuildComponents;
    public SaveTerrainJobs SaveTerrainJobs;

    // Map-Independent
    public SaveManagers SaveManagers = new SaveManagers();
    public List<SavePlayerContainer> SavePlayerContainers = new List<SavePlayerContainer>();
    public SaveAIManager SaveAIManager = new SaveAIManager();
    public SavePoolObjectManager SavePoolObjectManager = new SavePoolObjectManager();
    public SaveCustomStringManager SaveCustomStringManager = new SaveCustomStringManager();
}
[Serializable]
public class SaveCustomStringManager
{
    public List<SaveCustomStringInfo> SaveCustomStringInfos = new List<SaveCustomStringInfo>();

    [Serializable]
    public class SaveCustomStringInfo
    {
        public int ID;
        /// <summary>
        /// Names are kept as byte arrays that start empty, so an entry saved without a name
        /// serialises as an empty array rather than null.
        /// </summary>
        public byte[] NameFirst = new byte[0];
        public byte[] NameLast = new byte[0];
    }
}
