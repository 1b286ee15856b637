using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of TerrainVegetationPlacer.
/// TerrainVegetationPlacer.Save fills it and TerrainVegetationPlacer.Load reads it back.
/// </summary>
[Serializable]
public class SaveTerrainVegetationPlacer
{
	public SaveNTTimerExpire NTTimerTrees;
	public SaveNTTimerExpire NTTimerPlants;
	public List<int> TerrainBlocksTrees = new List<int>();
	public List<int> TerrainBlocksPlants = new List<int>();
}
