/*
 * Owner ID with tree identity, job identity and type-byte arrays, each null by default.
 */
using System;
using UnityEngine;

public struct NTS_TerrainJobCutTreeCreate
{
    public Int32 OwnerID;
    public Int32[] NTIdentityIDsTrees;
    public Int32[] NTIdentityIDsJobs;
    public byte[] Types;
}
