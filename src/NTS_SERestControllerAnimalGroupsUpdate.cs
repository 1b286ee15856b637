/*
 * Value struct with a timestamp, a type byte and an Int32 identity array that is null by default.
 */
using System;
using UnityEngine;

public struct NTS_SERestControllerAnimalGroupsUpdate
{
    public Int64 TimeStamp;
    public byte Type;
    public Int32[] NTIdentityIDs;
}
