/*
 * Single-field struct holding one zone identity in NTIdentityIdZone.
 */
using UnityEngine;
using System;

public struct NTS_TerrainZonePlantsClearPlant
{
    public Int32   NTIdentityIdZone;
}
