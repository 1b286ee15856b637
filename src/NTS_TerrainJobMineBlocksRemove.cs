/*
 * Pairs an owner ID with an identity array and a type-byte array; both start null.
 */
using UnityEngine;
using System;

public struct NTS_TerrainJobMineBlocksRemove
{
    public Int32 OwnerID;
    public Int32[] NTIdentityIDs;
    public byte[] Types;
}
