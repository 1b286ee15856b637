/*
 * Owner ID with animal identity, job identity and type-byte arrays, each null by default.
 */
using UnityEngine;
using System;

public struct NTS_TerrainJobHuntAnimalCreate
{
    public Int32 OwnerID;
    public Int32[] NTIdentityIDsAnimals;
    public Int32[] NTIdentityIDsJobs;
    public byte[] Types;
}
