/*
 * Pairs a build-component identity with a power-system connection flag.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildComponentLightningProtector
{
    public Int32    NTIdentityIDBuildComponent;

    public Boolean  IsConnectedWithPowerSystem;
}
