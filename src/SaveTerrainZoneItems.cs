using System;

/// <summary>
/// Saved stockpile zone (TerrainZoneItems): its name, identity, priority and the ids of its
/// blocks. LoadFunctions.LoadTerrainZones makes the zone again over those blocks.
/// </summary>
[Serializable]
public class SaveTerrainZoneItems
{
	public string Name;
	public SaveNTIdentity SaveNTIdentity;
	public int[] TerrainBlocks;
	public SaveBCMPriorityController SaveBCMPriorityController;
}
