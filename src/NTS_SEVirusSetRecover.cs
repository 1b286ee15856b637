/*
 * Value struct with an object identity, SEID, and recover-start and recover-finished timestamps.
 */
using System;
using UnityEngine;

public struct NTS_SEVirusSetRecover
{
    public Int32    NTIdentityIDObject;
    public Int32    SEID;

    public Int64 TimeStampRecoverStart;
    public Int64 TimeStampRecoverFinished;
}
