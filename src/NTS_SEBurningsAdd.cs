using System;
using UnityEngine;

/// <summary>
/// Burning added to several creatures at one time.
/// </summary>
public struct NTS_SEBurningsAdd
{
    public Int64                TimeStamp;
    public NTS_SEBurningAddWT[] NTS_SEBurningAdd;
}
