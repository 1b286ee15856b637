/*
 * Pairs an owner ID with an Int32 identity array, which is null by default.
 */
using System;
using UnityEngine;

public struct NTS_NTIdentityOwnerArray
{
    public Int32    OwnerID;
    public Int32[]  IDs;
}
