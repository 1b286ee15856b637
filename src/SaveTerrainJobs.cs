using System;
using System.Collections.Generic;

/// <summary>
/// Part of SaveData for the terrain jobs: the trees marked to be cut, the rocks marked to be mined
/// and the plants marked to be cut (SaveFunctions fills it, LoadFunctions.LoadTerrainJobs reads it).
/// </summary>
[Serializable]
public class SaveTerrainJobs
{
	public List<SaveTerrainJob> SaveTerrainJobsCutTree = new List<SaveTerrainJob>();
	public List<SaveTerrainJob> SaveTerrainJobsMineBlock = new List<SaveTerrainJob>();
	public List<SaveTerrainJob> SaveTerrainJobsCutPlant = new List<SaveTerrainJob>();
}
