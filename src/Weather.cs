using UnityEngine;

/// <summary>
/// Component on a weather prefab (ItemWeather.PrefabWeather): how strongly the weather dims the
/// sun and bends plants and trees in the wind. WeatherManager reads these values while the weather
/// is active and hands them to SunManager and WindManager. Set on the prefab.
/// </summary>
public class Weather : MonoBehaviour
{
    /// <summary>
    /// Share of the sunlight that comes through, 1 for a clear sky.
    /// </summary>
    [SerializeField]
    public float SunIntensityFactor = 1f;

    /// <summary>
    /// How far plants and trees bend.
    /// </summary>
    [SerializeField]
    public float WindBendFactor = 0.1f;

    /// <summary>
    /// How fast plants and trees sway.
    /// </summary>
    [SerializeField]
    public float WindBendTimeFactor = 1f;
}
