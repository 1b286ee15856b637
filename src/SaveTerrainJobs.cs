using System;

/// <summary>
/// Part of SaveData for the terrain jobs. The code that fills and reads it (SaveFunctions and
/// LoadFunctions) is not in src, so it has no fields yet.
/// </summary>
[Serializable]
public class SaveTerrainJobs
{
}
