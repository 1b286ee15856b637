using System;
using UnityEngine;

/// <summary>
/// Client request to aim an artillery build component at a hit position.
/// </summary>
public struct NTS_BuildComponentArtillerySetSettingsClient
{
    public Int32   NTIdentityIDBuildComponent;
    public Vector3 HitPosition;
}
