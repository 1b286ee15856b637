/*
 * Owner ID with an identity array and a byte array named Typed, each null by default.
 */
using UnityEngine;
using System;

public struct NTS_TerrainJobDestroyBuildComponentRemove
{
    public Int32  OwnerID;
    public Int32[]  NTIdentityIDs;
    public byte[] Typed;
}
