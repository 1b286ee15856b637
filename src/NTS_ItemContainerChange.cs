using UnityEngine;
using System;
using KSNet;

/// <summary>
/// New item count for one container.
/// </summary>
public struct NTS_ItemContainerChange
{
    public Int32 NTIdentityID;
    public Int32 Count;
}
