using System;
using UnityEngine;

/// <summary>
/// Respawn of several item containers.
/// </summary>
public struct NTS_ItemContainersRespawn
{
    public Int64 TimeStamp;
    public NTS_ItemContainerRespawn[] NTS_ItemContainerRespawn;
}
