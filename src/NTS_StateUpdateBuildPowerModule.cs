using System;
using UnityEngine;
using KSNet;
using NTS;

/// <summary>
/// On or off per power module slot.
/// </summary>
public struct NTS_StateUpdateBuildPowerModule
{
    public Int32    NTIdentityIDBuildComponent;
    public Boolean[]  IsOn;
}
