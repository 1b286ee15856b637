using System;
using UnityEngine;

/// <summary>
/// Spawn of several item containers.
/// </summary>
public struct NTS_ItemContainersSpawn
{
    public Int64               TimeStamp;
    public NTS_ItemContainer[] NTS_ItemContainer;
}
