/*
 * Value struct with a timestamp and raining and night-time flags.
 */
using UnityEngine;
using System;

public struct NTS_WeatherUpdate
{
    public Int64    TimeStamp;
    public Boolean  IsRaining;
    public Boolean  IsNightTime;
}
