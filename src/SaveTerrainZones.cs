using System;
using System.Collections.Generic;

/// <summary>
/// Part of SaveData for the terrain zones: the stockpile zones and the plant zones
/// (SaveFunctions fills it, LoadFunctions.LoadTerrainZones reads it).
/// </summary>
[Serializable]
public class SaveTerrainZones
{
	public List<SaveTerrainZoneItems> SaveTerrainZonesItems = new List<SaveTerrainZoneItems>();
	public List<SaveTerrainZonePlants> SaveTerrainZonesPlants = new List<SaveTerrainZonePlants>();
}
