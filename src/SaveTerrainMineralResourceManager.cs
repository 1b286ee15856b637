using System;

/// <summary>
/// Saved state of TerrainMineralResourceManager.
/// TerrainMineralResourceManager.Save fills it and TerrainMineralResourceManager.Load reads it back. TerrainManager.LoadWorld hands it over from SaveTerrain.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveTerrainMineralResourceManager
{
}
