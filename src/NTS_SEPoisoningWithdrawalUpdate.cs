/*
 * Value struct with a timestamp, an object identity, SEID and a Single value.
 */
using System;
using UnityEngine;

public struct NTS_SEPoisoningWithdrawalUpdate
{
    public Int64    TimeStamp;
    public Int32    NTIdentityIDObject;
    public Int32    SEID;
    public Single   Value;
}
