/*
 * Value struct with an owner ID, an item-container identity, a validity flag and a TypeInvalid
 * byte.
 */
using UnityEngine;
using System;

public struct NTS_ItemContainerOverTake
{
    public Int32 OwnerID;
    public Int32 NTIdentidyItemContainer;
    public Boolean IsValid;
    public byte TypeInvalid;
}
