using System;

/// <summary>
/// Saved state of TerrainVegetationMap.
/// TerrainVegetationMap.Save fills it and TerrainVegetationMap.Load reads it back.
/// </summary>
[Serializable]
public class SaveTerrainVegetationMap
{
	public int RandomState;
	public int Witdh;
	public int Height;
}
