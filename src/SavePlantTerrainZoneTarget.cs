using System;

/// <summary>
/// Saved state of PlantTerrainZoneTarget.
/// PlantTerrainZoneTarget.Save fills it and PlantTerrainZoneTarget.Load reads it back.
/// </summary>
[Serializable]
public class SavePlantTerrainZoneTarget
{
	public int TerrainBlock;
}
