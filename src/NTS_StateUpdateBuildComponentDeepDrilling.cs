/*
 * Pairs a build-component identity with an Int32 value.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateBuildComponentDeepDrilling
{
    public Int32 NTIdentityIDBuildComponent;
    public Int32 Value;
}
