using UnityEngine;

/// <summary>
/// Block lookups for build components placed relative to their own block.
/// </summary>
public static class TerrainHelper
{
    /// <summary>
    /// The block at the index; null outside the terrain (as TF.GetTerrainBlockAtIndex).
    /// </summary>
    public static TerrainBlock GetTerrainBlockAtIndex(Vector3Int terrainBlockIndex)
    {
        return TF.GetTerrainBlockAtIndex(terrainBlockIndex);
    }
}
