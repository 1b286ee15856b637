using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weather of the world. Holds every weather kind ItemLoader registers (ItemsWeather), plans
/// the coming weathers with WeatherChangeController (from the world seed) and keeps the active
/// one: its prefab is shown under this object, and its Weather values drive the wind
/// (WindManager) and the sunlight (SunManager). The background music plays under it as well.
/// NTSetWeatherServer (the weather command) sets one at once, and the clients set it too
/// (NetworkSettingsManager, NTSetWeatherClient).
/// </summary>
public class WeatherManager : MonoBehaviour
{
    #region UnitySetter
    [SerializeField]
    public WindManager WindManager = new WindManager();
    [SerializeField]
    public SunManager SunManager = new SunManager();
    [SerializeField]
    public BackroundMusicManager BackroundMusicManager;
    #endregion UnitySetter

    /// <summary>
    /// Every weather kind by its ID, filled once by ItemLoader through LoadWeatherFromInit.
    /// </summary>
    public static Dictionary<int, ItemWeather> ItemsWeather = new Dictionary<int, ItemWeather>();

    public static WeatherChangeController WeatherChangeController = new WeatherChangeController();

    /// <summary>
    /// ID of the active weather, -1 while none is set.
    /// </summary>
    public int CurrentWeatherID = -1;

    private GameObject goCurrentWeather;

    #region Calls

    #region Static
    /// <summary>
    /// Registers a weather kind; a second one with the same ID replaces the first.
    /// </summary>
    public static void LoadWeatherFromInit(ItemWeather itemWeather)
    {
        if (itemWeather == null)
        {
            return;
        }
        ItemsWeather[itemWeather.ID] = itemWeather;
    }
    #endregion Static

    /// <summary>
    /// Once at game start: wind and sun at their clear-weather values.
    /// </summary>
    public void Init()
    {
        WindManager.Init();
        SunManager.Init();
    }

    /// <summary>
    /// On a new world or a load: the weather plan is drawn from the world seed and its first
    /// weather is shown at once.
    /// </summary>
    public void InitManagerOnStart(int seed)
    {
        WeatherChangeController.Init(seed, NTTimeManager.NTTimeGame);
        int weatherID = WeatherChangeController.UpdateWeatherChangeController(NTTimeManager.NTTimeGame);
        if (weatherID >= 0)
        {
            SetWeather(weatherID, true);
        }
    }

    /// <summary>
    /// Each frame the plan is followed (every peer draws the same plan from the world seed and game
    /// time, so they agree without messages); wind and sun move towards the active weather.
    /// </summary>
    public void UpdateWeatherManager()
    {
        int weatherID = WeatherChangeController.UpdateWeatherChangeController(NTTimeManager.NTTimeGame);
        if (weatherID >= 0 && weatherID != CurrentWeatherID)
        {
            SetWeather(weatherID, false);
        }

        WindManager.UpdateWindManager();
        SunManager.UpdateSunManager(NTTimeManager.NTTimeGame);
    }

    /// <summary>
    /// Sets the weather at once, without the slow change (the "direct" weather command); it is put
    /// in front of the plan so the next update keeps it. False when no weather has this id.
    /// </summary>
    public bool NTSetWeatherServer(int weatherID)
    {
        if (!WeatherChangeController.SetWeatherFromCommand(weatherID))
        {
            return false;
        }
        SetWeather(weatherID, true);
        NetworkSettingsManager.SendWeatherChangeServer(new NTS_WeatherChange { WeatherID = weatherID, TimeStampStart = NTTimeManager.NTTimeGame });
        return true;
    }

    /// <summary>
    /// Client: the server set the weather at once; it is set here the same way.
    /// </summary>
    public void NTSetWeatherClient(NTS_WeatherChange nts)
    {
        if (WeatherChangeController.SetWeatherFromCommand(nts.WeatherID))
        {
            SetWeather(nts.WeatherID, true);
        }
    }

    /// <summary>
    /// Shows the weather's prefab instead of the former one and hands its values to wind and sun;
    /// with isInstant they jump there, otherwise they change slowly.
    /// </summary>
    private void SetWeather(int weatherID, bool isInstant)
    {
        ItemWeather itemWeather = ItemsWeather[weatherID];
        DestroyCurrentWeatherObject();

        Weather weather = null;
        if (itemWeather.PrefabWeather != null)
        {
            goCurrentWeather = Instantiate(itemWeather.PrefabWeather, transform);
            weather = goCurrentWeather.GetComponent<Weather>();
        }
        if (weather == null)
        {
            weather = itemWeather.Weather;
        }

        CurrentWeatherID = weatherID;
        WindManager.SetWeather(weather, isInstant);
        SunManager.SetWeather(weather, isInstant);
    }

    private void DestroyCurrentWeatherObject()
    {
        if (goCurrentWeather != null)
        {
            DestroyImmediate(goCurrentWeather);
            goCurrentWeather = null;
        }
    }

    /// <summary>
    /// Before a change to another world: the active weather and the plan go; the registered kinds
    /// stay (they come from the item files).
    /// </summary>
    public void DestroyAll()
    {
        DestroyCurrentWeatherObject();
        CurrentWeatherID = -1;
        WeatherChangeController.Clear();
        WindManager.Init();
        SunManager.Init();
    }
    #endregion Calls
}
