/*
 * Build-component identity with a Single refuel-limit array and a Boolean enabled array, each null
 * by default.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildFuelRodModule
{
    public Int32    NTIdentityIDBuildComponent;

    public Single[] CurrentRefuelLimitCount;
    public Boolean[] IsEnabled;
}
