using System;
using UnityEngine;

/// <summary>
/// On/off changes of several power systems at one time.
/// </summary>
public struct NTS_PowerSystemStateChanges
{
    public Int64 TimeStamp;
    public NTS_PowerSystemStateChange[] NTS_PowerSystemStateChange;

    /// <summary>
    /// No changes: time 0 and an empty array, so IsEmpty holds and the array can be read.
    /// </summary>
    public static NTS_PowerSystemStateChanges Null()
    {
        return new NTS_PowerSystemStateChanges
        {
            TimeStamp = 0,
            NTS_PowerSystemStateChange = new NTS_PowerSystemStateChange[0]
        };
    }

    public bool IsEmpty()
    {
        return NTS_PowerSystemStateChange == null || NTS_PowerSystemStateChange.Length == 0;
    }

    /// <summary>
    /// Copy with its own array, so changing the copy leaves this one as it is.
    /// </summary>
    public NTS_PowerSystemStateChanges GetCopy()
    {
        return new NTS_PowerSystemStateChanges
        {
            TimeStamp = TimeStamp,
            NTS_PowerSystemStateChange = NTS_PowerSystemStateChange == null
                ? new NTS_PowerSystemStateChange[0]
                : (NTS_PowerSystemStateChange[])NTS_PowerSystemStateChange.Clone()
        };
    }
}
