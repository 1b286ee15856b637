using System;
using System.Collections.Generic;

/// <summary>
/// Saved stockpile zone (TerrainZoneItems): its name, identity, priority, the ids of its blocks
/// and the items its filter refuses in their normal and in their special form.
/// LoadFunctions.LoadTerrainZones makes the zone again over those blocks.
/// </summary>
[Serializable]
public class SaveTerrainZoneItems
{
	public string Name;
	public SaveNTIdentity SaveNTIdentity;
	public int[] TerrainBlocks;
	public SaveBCMPriorityController SaveBCMPriorityController;
	public List<int> ItemIDsNotAllowed = new List<int>();
	public List<int> ItemIDsNotAllowedSpecial = new List<int>();
}
