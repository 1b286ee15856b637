/*
 * Value struct with an object identity, a timestamp, an object type byte, a Single value, a
 * Boolean named Type and a Single FailChance.
 */
using System;
using UnityEngine;

public struct NTS_NTProgressControllerSync
{
    public Int32        NTIdentidyIDObject;
    public Int64        TimeStamp;
    public byte         ObjectType;
    public Single       Value;
    public Boolean      Type;
    public Single       FailChance;
}
