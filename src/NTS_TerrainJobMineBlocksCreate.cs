/*
 * Owner ID with block identity, job identity and type-byte arrays, each null by default.
 */
using UnityEngine;
using System;

public struct NTS_TerrainJobMineBlocksCreate
{
    public Int32 OwnerID;
    public Int32[] NTIdentityIDsBlocks;
    public Int32[] NTIdentityIDsJobs;
    public byte[] Types;
}
