/*
 * Pairs a timestamp with an array of NTS_PowerSystemBatteryUpdate entries; the array is null by
 * default.
 */
using UnityEngine;
using System;

public struct NTS_PowerSystemBatteriesUpdate
{
    public Int64 TimeStamp;
    public NTS_PowerSystemBatteryUpdate[] NTS_PowerSystemBatteryUpdates;
}
