/*
 * Value struct with a timestamp, an object identity and an NTS_SEPoisoning array that is null by
 * default.
 */
using System;
using UnityEngine;

public struct NTS_SEPoisoningInfos
{
    public Int64           TimeStamp;
    public Int32           NTIdentityIDObject;
    public NTS_SEPoisoning[] NTS_SEPoisonings;
}
