using UnityEngine;

/// <summary>
/// A weather kind read from the weather file and handed to WeatherManager: its title and icon, the
/// prefab that shows it (and the Weather component on that prefab, null when it has none), the
/// colour of its UI panel and how long it lasts.
/// </summary>
[System.Serializable]
public class ItemWeather
{
    public int ID;
    public string Title;
    public Sprite Sprite;
    public GameObject PrefabWeather;
    public Weather Weather;
    public Color ColorPanel;
    /// <summary>
    /// Shortest and longest duration of the weather.
    /// </summary>
    public Vector2 TimeSpan;
}
