/*
 * Value struct with an item ID, allowed and special flags, and a type byte.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateTerrainZoneItemAllowed
{
    public Int32 ItemID;
    public Boolean IsAllowed;
    public Boolean IsSpecial;
    public byte Type;
}
