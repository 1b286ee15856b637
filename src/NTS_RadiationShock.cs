using System;
using UnityEngine;

/// <summary>
/// A radiation shock of a reactor, with the objects hit and the power system changes.
/// </summary>
public struct NTS_RadiationShock
{
    public Int64 TimeStamp;
    public byte Type;
    public NTS_RadiationShockSingleInfo[] NTS_RadiationShockSingleInfos;
    public Boolean IsLast;
    public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
}
