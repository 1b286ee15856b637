using System;

/// <summary>
/// Saved state of TerrainZonePlants.
/// TerrainZonePlants.Save fills it and TerrainZonePlants.Load reads it back.
/// </summary>
[Serializable]
public class SaveTerrainZonePlants
{
	public string Name;
	public TerrainZone.TYPE Type;
	public SaveNTIdentity SaveNTIdentity;
	public SaveTerrainZonePlantSlot[] SaveTerrainZonePlantSlots;
	public int ItemAllowedPlantID;
	public SaveBCMPriorityController SaveBCMPriorityController;
}
