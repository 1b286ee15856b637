using UnityEngine;

/// <summary>
/// The sun: turns SunLight with the time of day and works out how much light reaches a solar
/// panel (CurrentSolarGeneratorIntensity, 0 at night to 1 at noon under a clear sky), read by
/// BuildComponentPowerSolarGenerator together with the light's direction.
/// </summary>
[System.Serializable]
public class SunManager
{
    /// <summary>
    /// One in-game day in ms, as NTTimeManager counts it.
    /// </summary>
    public const long TIME_DAY = 1440000L;

    /// <summary>
    /// Share of the remaining difference the weather light factor moves towards the wanted one per update.
    /// </summary>
    public const float CHANGE_STEP = 0.002f;

    [SerializeField]
    public Light SunLight;

    public float CurrentSolarGeneratorIntensity;

    /// <summary>
    /// Share of the light the active weather lets through, moved slowly to the wanted one.
    /// </summary>
    private float currentWeatherFactor = 1f;
    private float wantWeatherFactor = 1f;

    public void Init()
    {
        currentWeatherFactor = wantWeatherFactor = 1f;
        UpdateSunManager(NTTimeManager.NTTimeGame);
    }

    public void SetWeather(Weather weather, bool isInstant)
    {
        wantWeatherFactor = weather == null ? 1f : Mathf.Clamp01(weather.SunIntensityFactor);
        if (isInstant)
        {
            currentWeatherFactor = wantWeatherFactor;
        }
    }

    /// <summary>
    /// The sun rises at 6 and sets at 18 o'clock: in between its height follows a sine, which is
    /// the light on a panel before the weather; at night it is 0.
    /// </summary>
    public static float GetDayLightFactor(long timeStamp)
    {
        long timeOfDay = timeStamp % TIME_DAY;
        if (timeOfDay < 0L)
        {
            timeOfDay += TIME_DAY;
        }
        float dayValue01 = (float)timeOfDay / TIME_DAY;
        // 0.25 is 6 o'clock, 0.75 is 18 o'clock.
        float sunValue01 = (dayValue01 - 0.25f) * 2f;
        if (sunValue01 <= 0f || sunValue01 >= 1f)
        {
            return 0f;
        }
        return Mathf.Sin(sunValue01 * (float)System.Math.PI);
    }

    public void UpdateSunManager(long timeStamp)
    {
        currentWeatherFactor = NearToValue(currentWeatherFactor, wantWeatherFactor, CHANGE_STEP);
        CurrentSolarGeneratorIntensity = GetDayLightFactor(timeStamp) * currentWeatherFactor;

        if (SunLight != null)
        {
            // A full turn per day: straight down at noon, below the horizon at night.
            float dayValue01 = (float)(((timeStamp % TIME_DAY) + TIME_DAY) % TIME_DAY) / TIME_DAY;
            SunLight.transform.rotation = Quaternion.Euler(dayValue01 * 360f - 90f, 30f, 0f);
        }
    }

    /// <summary>
    /// Moves current the given share of the way to want; snaps to want once it is very close.
    /// </summary>
    private static float NearToValue(float current, float want, float factor)
    {
        float next = current + (want - current) * Mathf.Clamp01(factor);
        return Mathf.Abs(want - next) < 0.0001f ? want : next;
    }
}
