/*
 * Value struct with a weather item ID and start and end timestamps.
 */
using UnityEngine;
using System;

public struct NTS_WeatherChangeEntry
{
    public Int32 WeatherItemID;
    public Int64 TimeStampStart;
    public Int64 TimeStampEnd;
}
