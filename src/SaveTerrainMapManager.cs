using System;
using UnityEngine;

/// <summary>
/// Saved state of the TerrainMapManager: the world's settings (name, seed, size and the seeds of
/// its features) and the start position, handed back to TerrainMapManager.Load by TerrainManager.
/// </summary>
[Serializable]
public class SaveTerrainMapManager
{
	public NTS_TerrainMap NTS_TerrainMap;
	public Vector2 StartPosition;
}
