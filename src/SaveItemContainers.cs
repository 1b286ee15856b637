using System;
using System.Collections.Generic;

/// <summary>
/// Part of SaveData for the item containers: the item piles on the ground (ItemContainer.Save),
/// made again by ItemCreator.LoadItemContainer.
/// </summary>
[Serializable]
public class SaveItemContainers
{
	public List<SaveItemContainer> SaveItemContainerList = new List<SaveItemContainer>();
}
