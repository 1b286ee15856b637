using System;

/// <summary>
/// Saved form of an ItemUnitResource: the item by id, the count and the status. The game data files
/// use the same record for item lists (ItemID and Count), so a record without IsNull and Status
/// reads as a fresh unit of that item.
/// </summary>
[Serializable]
public class SaveItemUnitResource
{
	/// <summary>
	/// PSIItem.ID of the item; -1 for none.
	/// </summary>
	public int ItemID = -1;
	public int Count;
	/// <summary>
	/// True for an empty unit; ConvertTo gives back ItemUnitResource.Null() for it.
	/// </summary>
	public bool IsNull;
	public ItemUnitResource.StatusX Status;

	/// <summary>
	/// Takes the item by its id; a null unit is stored with IsNull set.
	/// </summary>
	public static SaveItemUnitResource ConvertFrom(ItemUnitResource itemUnit)
	{
		if (itemUnit.IsNull())
		{
			return new SaveItemUnitResource() { IsNull = true };
		}
		return new SaveItemUnitResource()
		{
			ItemID = itemUnit.Item.PSIItem.ID,
			Count = itemUnit.Count,
			Status = itemUnit.Status
		};
	}

	/// <summary>
	/// Looks the item up again by id. A null record, or an id that no longer resolves, gives an
	/// empty unit. A status without decay left (as in the data files) makes a fresh unit.
	/// </summary>
	public static ItemUnitResource ConvertTo(SaveItemUnitResource save)
	{
		if (save == null || save.IsNull)
		{
			return ItemUnitResource.Null();
		}
		ItemResource item = ItemDataBase.GetItemByID<ItemResource>(save.ItemID);
		if (item == null)
		{
			return ItemUnitResource.Null();
		}
		return ItemUnitResource.NewItemUnitResource(item, save.Count, null, save.Status);
	}
}
