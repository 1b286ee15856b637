using System;
using UnityEngine;

/// <summary>
/// Changes of several item containers.
/// </summary>
public struct NTS_ItemContainersChange
{
    public byte Type;
    public Int64 TimeStamp;
    public NTS_ItemContainerChange[] NTS_ItemContainerChange;
}
