using System;

/// <summary>
/// Saved state of TerrainVegetationManager.
/// TerrainVegetationManager.Save fills it and TerrainVegetationManager.Load reads it back.
/// </summary>
[Serializable]
public class SaveTerrainVegetationManager
{
	public SaveTerrainVegetationMap SaveTerrainVegetationMap;
	public SaveTerrainVegetationPlacer SaveTerrainVegetationPlacer;
}
