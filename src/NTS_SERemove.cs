/*
 * Three-field value struct with a timestamp, an object identity and SEID.
 */
using System;
using UnityEngine;

public struct NTS_SERemove
{
    public Int64 TimeStamp;
    public Int32 NTIdentityIDObject;
    public Int32 SEID;
}
