/*
 * Pairs a build-component identity with an auto-switch flag.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildComponentCraft
{
    public Int32    NTIdentityIDBuildComponent;
    public Boolean  IsAutoSwitch;
}
