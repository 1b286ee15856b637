/*
 * Pairs a build-component identity with its Single CurrentPowerUnits value.
 */
using UnityEngine;
using System;

public struct NTS_PowerSystemBatteryUpdate
{
    public Int32 NTIdentityIDBuildComponent;
    public Single CurrentPowerUnits;
}
