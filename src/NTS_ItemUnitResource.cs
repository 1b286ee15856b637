using System;
using UnityEngine;

/// <summary>
/// An item unit: the item, its count, its status and the object it refers to.
/// </summary>
public struct NTS_ItemUnitResource
{
    public Int32                    ItemID;
    public Int32                    Count;
    public ItemUnitResource.StatusX Status;
    public Int32                    ReferencedObjectID;

    /// <summary>
    /// Sends the item by its id and the referenced object by its network id. No item or no
    /// referenced object is sent as -1.
    /// </summary>
    public static NTS_ItemUnitResource ConvertFrom(ItemUnitResource itemUnit)
    {
        return new NTS_ItemUnitResource
        {
            ItemID = itemUnit.Item == null ? -1 : itemUnit.Item.PSIItem.ID,
            Count = itemUnit.Count,
            Status = itemUnit.Status,
            ReferencedObjectID = itemUnit.ReferencedObject == null ? -1 : NTIdentityManager.GetIDOfObject(itemUnit.ReferencedObject),
        };
    }

    /// <summary>
    /// Looks the item and the referenced object up again. The status is taken as sent.
    /// </summary>
    public static ItemUnitResource ConvertTo(NTS_ItemUnitResource nts)
    {
        return new ItemUnitResource
        {
            Item = nts.ItemID == -1 ? null : ItemDataBase.GetItemByID<ItemResource>(nts.ItemID),
            Count = nts.Count,
            Status = nts.Status,
            ReferencedObject = nts.ReferencedObjectID == -1 ? null : NTIdentityManager.GetObjectAs<object>(nts.ReferencedObjectID),
        };
    }
}
