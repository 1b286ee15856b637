/*
 * Wraps an array of NTS_WeatherChangeEntry values that is null by default.
 */
using UnityEngine;

public struct NTS_WeatherUpdateWeatherChangeEntries
{
    public NTS_WeatherChangeEntry[] NTS_WeatherChangeEntries;
}
