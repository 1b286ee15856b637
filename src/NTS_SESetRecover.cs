/*
 * Three-field value struct holding a timestamp, an object identity and SEID.
 */
using System;
using UnityEngine;

public struct NTS_SESetRecover
{
    public Int64 TimeStamp;
    public Int32     NTIdentityIDObject;
    public Int32     SEID;
}
