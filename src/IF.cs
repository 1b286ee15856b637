using UnityEngine;

/// <summary>
/// Item unit helpers for taking part of a stack.
/// </summary>
public static class IF
{
    /// <summary>
    /// What can really be taken of the wanted unit from the available one: the wanted unit with its
    /// count cut to what is available (0 when the items differ). A wanted unit without an item
    /// takes the available unit as it is.
    /// </summary>
    public static ItemUnitResource GetItemUnitWithCount(ref ItemUnitResource itemUnitWanted, ItemUnitResource itemUnitAvailable)
    {
        if (itemUnitWanted.IsNull())
        {
            return itemUnitAvailable;
        }
        ItemUnitResource result = itemUnitWanted;
        if (itemUnitAvailable.Item != itemUnitWanted.Item)
        {
            result.Count = 0;
            return result;
        }
        result.Count = Mathf.Clamp(itemUnitWanted.Count, 0, itemUnitAvailable.Count);
        return result;
    }

    /// <summary>
    /// Splits count off the unit: the unit keeps the rest, the part is returned (same item, status
    /// and referenced object). Never more than the unit holds.
    /// </summary>
    public static ItemUnitResource GetPartOfItemUnit(ref ItemUnitResource itemUnit, int count)
    {
        int part = Mathf.Clamp(count, 0, itemUnit.Count);
        ItemUnitResource result = itemUnit;
        result.Count = part;
        itemUnit.Count -= part;
        return result;
    }
}
