using System;

/// <summary>
/// Power module of a generator: the most units it can give, what it gives right now (sun, wind,
/// fuel...) and whether it is switched on.
/// </summary>
public class BCMPowerGeneratorController
{
    public enum TYPE { NORMAL, FUEL, SOLAR, WIND, REACTOR }

    public TYPE Type;
    public float MaxProducingUnits;
    public float ProducingUnits;
    public bool IsPowerOnOffBlocked;
    public bool IsOn = true;

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives NORMAL.
    /// </summary>
    public static TYPE GetTypeFromKey(string key)
    {
        try
        {
            return (TYPE)Enum.Parse(typeof(TYPE), key.ToUpper());
        }
        catch
        {
            return TYPE.NORMAL;
        }
    }

    public void Init(PSIMBuildPowerGeneratorInfo info)
    {
        this.Type = info.Type;
        this.MaxProducingUnits = info.ProducingUnits;
        this.ProducingUnits = info.ProducingUnits;
        this.IsPowerOnOffBlocked = info.IsPowerOnOffBlocked;
    }

    /// <summary>
    /// Output is kept between 0 and MaxProducingUnits.
    /// </summary>
    public void SetProducingUnits(float units)
    {
        this.ProducingUnits = units < 0f ? 0f : (units > this.MaxProducingUnits ? this.MaxProducingUnits : units);
    }
}
