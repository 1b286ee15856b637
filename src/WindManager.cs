using UnityEngine;

/// <summary>
/// The wind the vegetation materials are bent with. The current values move slowly towards the
/// values wanted by the active weather, so a weather change does not make plants jump.
/// TerrainVegetationManager and TerrainTreeTransparentManager read CurrentBendFactor and
/// CurrentBendTimeFactor into their materials.
/// </summary>
[System.Serializable]
public class WindManager
{
    public const float DEFAULT_BEND_FACTOR = 0.1f;
    public const float DEFAULT_BEND_TIME_FACTOR = 1f;

    /// <summary>
    /// Share of the remaining difference the current values move towards the wanted ones per update.
    /// </summary>
    public const float CHANGE_STEP = 0.002f;

    public float CurrentBendFactor = DEFAULT_BEND_FACTOR;
    public float CurrentBendTimeFactor = DEFAULT_BEND_TIME_FACTOR;

    private float wantBendFactor = DEFAULT_BEND_FACTOR;
    private float wantBendTimeFactor = DEFAULT_BEND_TIME_FACTOR;

    public void Init()
    {
        CurrentBendFactor = wantBendFactor = DEFAULT_BEND_FACTOR;
        CurrentBendTimeFactor = wantBendTimeFactor = DEFAULT_BEND_TIME_FACTOR;
    }

    /// <summary>
    /// Takes the wind of the weather (default wind when it has no Weather component); with isInstant
    /// the current values jump there.
    /// </summary>
    public void SetWeather(Weather weather, bool isInstant)
    {
        wantBendFactor = weather == null ? DEFAULT_BEND_FACTOR : weather.WindBendFactor;
        wantBendTimeFactor = weather == null ? DEFAULT_BEND_TIME_FACTOR : weather.WindBendTimeFactor;
        if (isInstant)
        {
            CurrentBendFactor = wantBendFactor;
            CurrentBendTimeFactor = wantBendTimeFactor;
        }
    }

    public void UpdateWindManager()
    {
        CurrentBendFactor = NearToValue(CurrentBendFactor, wantBendFactor, CHANGE_STEP);
        CurrentBendTimeFactor = NearToValue(CurrentBendTimeFactor, wantBendTimeFactor, CHANGE_STEP);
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
