using UnityEngine;

/// <summary>
/// Temperatures as the player reads them: the world's global temperature, and temperatures (kept
/// in degrees Celsius everywhere in the game) turned into text in the unit the player chose
/// (Settings.TEMPERATURE_MODE).
/// </summary>
public static class TemperatureManager
{
    /// <summary>
    /// The world's temperature now, in degrees Celsius.
    /// </summary>
    public static float GlobalTemperature = 20f;

    private static float ConvertFromCelsius(float celsius)
    {
        switch (Settings.TEMPERATURE_MODE)
        {
            case Settings.TEMPERATUREMODE.FAHRENHEIT:
                return celsius * 9f / 5f + 32f;
            case Settings.TEMPERATUREMODE.KELVIN:
                return celsius + 273.15f;
            default:
                return celsius;
        }
    }

    private static string GetUnitString()
    {
        switch (Settings.TEMPERATURE_MODE)
        {
            case Settings.TEMPERATUREMODE.FAHRENHEIT:
                return "\u00b0F";
            case Settings.TEMPERATUREMODE.KELVIN:
                return "K";
            default:
                return "\u00b0C";
        }
    }

    /// <summary>
    /// One temperature in the player's unit, e.g. "21 °C" (or "21.4 °C" with decimals).
    /// </summary>
    private static string GetTemperatureString(float celsius, bool isWithDecimals)
    {
        float value = ConvertFromCelsius(celsius);
        return (isWithDecimals ? value.ToString("0.0") : Mathf.RoundToInt(value).ToString()) + " " + GetUnitString();
    }

    /// <summary>
    /// A range in the player's unit, e.g. "5 - 30 °C".
    /// </summary>
    public static string GetTemperatureStringBetween(float minCelsius, float maxCelsius, bool isWithDecimals)
    {
        float min = ConvertFromCelsius(minCelsius);
        float max = ConvertFromCelsius(maxCelsius);
        string format = isWithDecimals ? "0.0" : "0";
        return min.ToString(format) + " - " + max.ToString(format) + " " + GetUnitString();
    }

    public static string GetGlobalTemperatureMsg()
    {
        return GetTemperatureString(GlobalTemperature, false);
    }
}
