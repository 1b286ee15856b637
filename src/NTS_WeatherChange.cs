/*
 * Value struct with a weather ID, a start timestamp, a Single transition time and a seed for the
 * lightning-strike manager.
 */
using UnityEngine;
using System;

public struct NTS_WeatherChange
{
    public Int32    WeatherID;
    public Int64    TimeStampStart;
    public Single   TransitionTime;

    public Int32    SeedLightingStrikeManager;
}
