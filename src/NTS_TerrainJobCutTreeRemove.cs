/*
 * Pairs an owner ID with an identity array and a type-byte array; both start null.
 */
using System;
using UnityEngine;

public struct NTS_TerrainJobCutTreeRemove
{
    public Int32 OwnerID;
    public Int32[] NTIdentityIDs;
    public byte[] Types;
}
