/*
 * Owner ID with three arrays (plant identities, job identities and type bytes) whose lengths the
 * struct does not tie together.
 */
using System;
using UnityEngine;

public struct NTS_TerrainJobCutPlantCreate
{
    public Int32 OwnerID;
    public Int32[] NTIdentityIDsPlants;
    public Int32[] NTIdentityIDsJobs;
    public byte[] Types;
}
