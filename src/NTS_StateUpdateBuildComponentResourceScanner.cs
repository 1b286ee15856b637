/*
 * Pairs a build-component identity with an Int32 speed index.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildComponentResourceScanner
{
    public Int32 NTIdentityIDBuildComponent;
    public Int32 SpeedIndex;
}
