using System;
using UnityEngine;

/// <summary>
/// A lightning strike event: where it hits, the electrical damage it does and the power systems it
/// switches.
/// </summary>
public struct NTS_AIEventLightingStrike
{
    public Int64 TimeStamp;
    public Int32 Seed;
    public Vector3 Position;
    public Int32 EventID;
    public byte Type;
    public NTS_AIEventBuildComponentElectricalDamageInfo[] NTS_AIEventBuildComponentElectricalDamageInfos;
    public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
}
