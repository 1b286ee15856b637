using System;

/// <summary>
/// Saved state of the terrain blocks, handed to TerrainBlockManager.Load by TerrainManager. No file
/// in src fills or reads a field of it yet.
/// </summary>
[Serializable]
public class SaveTerrainBlocksController
{
}
