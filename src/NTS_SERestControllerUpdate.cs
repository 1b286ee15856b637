/*
 * Value struct with a timestamp, an object identity, two type bytes and a Single healing factor.
 */
using System;
using UnityEngine;

public struct NTS_SERestControllerUpdate
{
    public Int64 TimeStamp;
    public Int32 NTIdentityIDObject;
    public byte Type;
    public byte Type2;
    public Single HealingFactor;
}
