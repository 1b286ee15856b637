/*
 * Value struct with a timestamp, an object identity and an IsDecomposing flag.
 */
using System;
using UnityEngine;

public struct NTS_SEDecayUpdate
{
    public Int64 TimeStamp;
    public Int32     NTIdentityIDObject;
    public Boolean IsDecomposing;
}
