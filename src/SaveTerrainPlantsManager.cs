using System;

/// <summary>
/// Saved state of TerrainPlantManager.
/// TerrainPlantManager.Save fills it and TerrainPlantManager.Load reads it back. TerrainManager.LoadWorld hands it over from SaveTerrain.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveTerrainPlantsManager
{
}
