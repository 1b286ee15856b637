/*
 * Pairs an identity with an array of NTS_StateUpdateTerrainZoneItemAllowed entries that is null by
 * default.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateTerrainZoneItemsAllowed
{
    public Int32 NTIdentityID;
    public NTS_StateUpdateTerrainZoneItemAllowed[] NTS_StateUpdateTerrainZoneItemAllowed;
}
