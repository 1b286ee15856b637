using System;
using UnityEngine;

/// <summary>
/// Server answer that sets the hit position of an artillery build component.
/// </summary>
public struct NTS_BuildComponentArtillerySetSettingsServer
{
    public Int64   TimeStamp;
    public Int32   NTIdentityIDBuildComponent;
    public Vector3 HitPosition;
}
