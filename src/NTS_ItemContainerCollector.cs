using System;
using UnityEngine;

/// <summary>
/// Item containers an npc collects an item from: the item, how many to take and the containers by
/// network id.
/// </summary>
public struct NTS_ItemContainerCollector
{
    public Int32   ItemID;
    public Int32   RemoveCount;
    public Boolean IsIgnoreForbid;
    public Int32[] NTIdentidyIDs;

    /// <summary>
    /// Locks or unlocks every listed item container that still exists for the referenced object.
    /// </summary>
    public static void LockNTS(NTS_ItemContainerCollector nts, object referencedObject, bool isLock, int ownerID)
    {
        if (nts.NTIdentidyIDs == null)
        {
            return;
        }
        for (int i = 0; i < nts.NTIdentidyIDs.Length; i++)
        {
            ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentidyIDs[i]);
            if (itemContainer != null)
            {
                itemContainer.SetLockedNT(referencedObject, isLock, ownerID);
            }
        }
    }
}
