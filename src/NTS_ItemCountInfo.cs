/*
 * Two-field struct pairing an item ID with an Int32 count.
 */
using UnityEngine;
using System;

public struct NTS_ItemCountInfo
{
    public Int32 ItemID;
    public Int32 Count;
}
