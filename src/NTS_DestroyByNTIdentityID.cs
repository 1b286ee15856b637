using System;
using UnityEngine;

/// <summary>
/// Destruction of one object by its network id.
/// </summary>
public struct NTS_DestroyByNTIdentityID
{
    public Int64 TimeStamp;
    public Int32 NTIdentityID;
}
