/*
 * Owner ID with an identity array and a type-byte array, each null by default.
 */
using System;
using UnityEngine;

public struct NTS_TerrainJobCutPlantRemove
{
    public Int32 OwnerID;
    public Int32[] NTIdentityIDs;
    public byte[] Types;
}
