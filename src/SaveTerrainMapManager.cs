using System;

/// <summary>
/// Saved state of the TerrainMapManager, handed to TerrainMapManager.Load by TerrainManager. No file
/// in src fills or reads a field of it yet.
/// </summary>
[Serializable]
public class SaveTerrainMapManager
{
}
