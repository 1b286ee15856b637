using UnityEngine;
using System;
using KSNet;

/// <summary>
/// Power levels of many batteries sent under one timestamp.
/// </summary>
public struct NTS_PowerSystemBatteriesUpdate
{
    public Int64 TimeStamp;
    public NTS_PowerSystemBatteryUpdate[] NTS_PowerSystemBatteryUpdates;
}
