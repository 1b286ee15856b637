using System;
using UnityEngine;
using KSNet;
using NTS;

/// <summary>
/// Door setting value.
/// </summary>
public struct NTS_StateUpdateBuildDoorTPNL
{
    public Int32    NTIdentityIDBuildComponent;
    public uint     TPNL;
}
