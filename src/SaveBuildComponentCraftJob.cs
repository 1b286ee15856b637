using System;
using System.Collections.Generic;

/// <summary>
/// Saved form of one craft job of a CraftInfo: the craft item, how many, whether it repeats
/// forever and its ingredient list. Type is the CRAFT_TYPE of the craft item as int.
/// </summary>
[Serializable]
public class SaveBuildComponentCraftJob
{
	public int ID;
	public SaveBuildComponentCraftItem SaveBuildComponentCraftItem;
	public int Count;
	/// <summary>
	/// CRAFT_TYPE of the craft item, as int.
	/// </summary>
	public int Type;
	public bool IsInfinity;
	public List<CraftInfo.CraftItemInfo> ItemInfos = new List<CraftInfo.CraftItemInfo>();
}
