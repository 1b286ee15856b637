/*
 * Value struct with a type byte, a timestamp, a creature identity, Single run and work speeds, an
 * item ID and a Single factor.
 */
using System;
using UnityEngine;

public struct NTS_SECreatureAttributesUpdate
{
    public byte Type;
    public Int64    TimeStamp;
    public Int32    NTIdentityIDCreature;
    public Single    RunSpeed;
    public Single    WorkSpeed;
    public Int32     ItemID;
    public Single    Factor;
}
