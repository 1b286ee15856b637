/*
 * Build-component identity with two Int32 arrays, CurrentMaxFillCount and CurrentRefuelLimitCount,
 * each null by default.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildFuelModule
{
    public Int32    NTIdentityIDBuildComponent;
    public Int32[]  CurrentMaxFillCount;
    public Int32[]  CurrentRefuelLimitCount;
}
