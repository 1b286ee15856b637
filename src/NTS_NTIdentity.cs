using System;
using UnityEngine;

/// <summary>
/// A network identity: id and owner.
/// </summary>
public struct NTS_NTIdentity
{
    public Int32 ID;
    public Int32 OwnerID;
}
