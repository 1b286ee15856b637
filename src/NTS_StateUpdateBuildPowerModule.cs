/*
 * Pairs a build-component identity with a Boolean IsOn array that is null by default.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildPowerModule
{
    public Int32    NTIdentityIDBuildComponent;
    public Boolean[]  IsOn;
}
