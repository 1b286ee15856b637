using System;
using UnityEngine;

/// <summary>
/// Destruction of several objects by their network ids.
/// </summary>
public struct NTS_DestroyByNTIdentidyIDs
{
    public Int64   TimeStamp;
    public Int32[] NTIdentidyIDs;
}
