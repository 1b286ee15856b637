using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of CraftItem.
/// CraftItem.Save fills it and CraftItem.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentCraftItem
{
	public BuildComponentCraft.CRAFT_TYPE CraftType;
	public int SkillValue;
	public float ProgressTime;
	public SaveItemUnitResource ItemUnit;
	public List<SaveItemUnitResource> ItemUnitsCraft = new List<SaveItemUnitResource>();
	public List<SaveItemUnitResource> ItemUnitsDismantle = new List<SaveItemUnitResource>();
	public List<CraftInfo.CraftItemInfo> ItemInfos = new List<CraftInfo.CraftItemInfo>();
}
