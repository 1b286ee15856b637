using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plans which weather comes when: a queue of entries (weather, start, end) drawn from the
/// registered weathers, each lasting a time within its ItemWeather.TimeSpan (seconds). The queue
/// is drawn from the world seed, so the same world plans the same weathers. WeatherManager asks
/// it each update which weather should be active.
/// </summary>
public class WeatherChangeController
{
    /// <summary>
    /// How many entries are planned ahead (a weather forecast can show them).
    /// </summary>
    public const int PLANNED_ENTRIES = 4;

    public List<NTS_WeatherChangeEntry> WeatherChangeEntries = new List<NTS_WeatherChangeEntry>();

    private System.Random random = new System.Random(0);

    public void Init(int seed, long timeStamp)
    {
        random = new System.Random(seed);
        WeatherChangeEntries.Clear();
        FillEntries(timeStamp);
    }

    public void Clear()
    {
        WeatherChangeEntries.Clear();
    }

    /// <summary>
    /// Drops entries that are over and plans new ones behind the last; returns the weather id that
    /// should be active at timeStamp, or -1 when no weather is registered.
    /// </summary>
    public int UpdateWeatherChangeController(long timeStamp)
    {
        while (WeatherChangeEntries.Count > 0 && WeatherChangeEntries[0].TimeStampEnd <= timeStamp)
        {
            WeatherChangeEntries.RemoveAt(0);
        }
        FillEntries(timeStamp);
        return WeatherChangeEntries.Count == 0 ? -1 : WeatherChangeEntries[0].WeatherItemID;
    }

    /// <summary>
    /// Puts the weather in front of the plan, starting now for one of its durations; the planned
    /// entries behind it are shifted back. False when no weather has this id.
    /// </summary>
    public bool SetWeatherFromCommand(int weatherID)
    {
        ItemWeather itemWeather;
        if (!WeatherManager.ItemsWeather.TryGetValue(weatherID, out itemWeather))
        {
            return false;
        }

        long timeStamp = NTTimeManager.NTTimeGame;
        long duration = GetRandomDuration(itemWeather);
        NTS_WeatherChangeEntry entry = new NTS_WeatherChangeEntry
        {
            WeatherItemID = weatherID,
            TimeStampStart = timeStamp,
            TimeStampEnd = timeStamp + duration
        };

        // The rest of the plan keeps its order and lengths behind the new weather.
        long shift = WeatherChangeEntries.Count == 0 ? 0L : entry.TimeStampEnd - WeatherChangeEntries[0].TimeStampStart;
        for (int i = 0; i < WeatherChangeEntries.Count; i++)
        {
            NTS_WeatherChangeEntry e = WeatherChangeEntries[i];
            e.TimeStampStart += shift;
            e.TimeStampEnd += shift;
            WeatherChangeEntries[i] = e;
        }
        WeatherChangeEntries.Insert(0, entry);
        return true;
    }

    private void FillEntries(long timeStamp)
    {
        if (WeatherManager.ItemsWeather.Count == 0)
        {
            return;
        }

        List<ItemWeather> itemsWeather = new List<ItemWeather>(WeatherManager.ItemsWeather.Values);
        while (WeatherChangeEntries.Count < PLANNED_ENTRIES)
        {
            long start = WeatherChangeEntries.Count == 0 ? timeStamp : WeatherChangeEntries[WeatherChangeEntries.Count - 1].TimeStampEnd;
            ItemWeather itemWeather = itemsWeather[random.Next(itemsWeather.Count)];
            WeatherChangeEntries.Add(new NTS_WeatherChangeEntry
            {
                WeatherItemID = itemWeather.ID,
                TimeStampStart = start,
                TimeStampEnd = start + GetRandomDuration(itemWeather)
            });
        }
    }

    /// <summary>
    /// A duration between TimeSpan.x and TimeSpan.y seconds, in ms; at least one second.
    /// </summary>
    private long GetRandomDuration(ItemWeather itemWeather)
    {
        float min = Mathf.Min(itemWeather.TimeSpan.x, itemWeather.TimeSpan.y);
        float max = Mathf.Max(itemWeather.TimeSpan.x, itemWeather.TimeSpan.y);
        float seconds = min + (float)random.NextDouble() * (max - min);
        return System.Math.Max(1000L, (long)(seconds * 1000f));
    }
}
