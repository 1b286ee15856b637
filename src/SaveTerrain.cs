using System;
using UnityEngine;

/// <summary>
/// Saved terrain part of a save: the block grid size and the saves of the terrain managers, which
/// TerrainManager hands to each manager on load.
/// </summary>
[Serializable]
public class SaveTerrain
{
	public SaveTerrainMapManager SaveTerrainMapManager;
	public SaveRadiationManager SaveRadiationManager;
	public SaveTerrainVegetationManager SaveTerrainVegetationManager;
	public SaveTerrainTreeManager SaveTerrainTreeManager;
	public SaveTerrainBlocksController SaveTerrainBlocksController;
	public SaveTerrainPlantsManager SaveTerrainPlantsManager;
	public SaveTerrainMineralResourceManager SaveTerrainMineralResourceManager;
	public Vector3Int TerrainBlocksSize;
}
