using System;
using UnityEngine;

/// <summary>
/// Destruction of several item containers, with the reason byte.
/// </summary>
public struct NTS_ItemContainersDestroy
{
    public Int64   TimeStamp;
    public Int32[] NTIdentidyIDs;
    public byte    Reason;
}
