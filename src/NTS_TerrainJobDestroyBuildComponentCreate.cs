/*
 * Owner ID and a type byte, plus build-component identity, job identity and type-byte arrays, each
 * null by default.
 */
using System;
using UnityEngine;

public struct NTS_TerrainJobDestroyBuildComponentCreate
{
    public Int32 OwnerID;
    public byte Type;
    public Int32[] NTIdentityIDsBuildComponents;
    public Int32[] NTIdentityIDsJobs;
    public byte[] Types;
}
