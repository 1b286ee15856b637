using System;
using System.Collections.Generic;

/// <summary>
/// Part of SaveData for the terrain jobs: the trees marked to be cut (SaveFunctions fills it,
/// LoadFunctions.LoadTerrainJobs reads it).
/// </summary>
[Serializable]
public class SaveTerrainJobs
{
	public List<SaveTerrainJob> SaveTerrainJobsCutTree = new List<SaveTerrainJob>();
}
