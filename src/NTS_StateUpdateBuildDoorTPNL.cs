/*
 * Pairs a build-component identity with an unsigned 32-bit TPNL value.
 */
using System;
using UnityEngine;

public struct NTS_StateUpdateBuildDoorTPNL
{
    public Int32    NTIdentityIDBuildComponent;
    public uint     TPNL;
}
