/*
 * Two-field struct pairing an item ID with a Single value.
 */
using System;
using UnityEngine;

public struct NTS_SEPoisoning
{
    public Int32 ItemID;
    public Single Value;
}
