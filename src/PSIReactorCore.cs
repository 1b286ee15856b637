using UnityEngine;

/// <summary>
/// Reactor core temperatures (work, cooling, alarms, meltdown) and heating and cooling speeds.
/// </summary>
[System.Serializable]
public class PSIReactorCore
{
    public float TemperatureMax = 2000f;
    public float TemperatureWork = 500f;
    public float TemperatureCoolingRequired = 300f;
    public float TemperatureAlarmOn = 1000f;
    public float TemperatureAlarmFastOn = 1700f;
    public float TemperatureMeltdownImminent = 1700f;
    public float TemperatureTooHotToRefill = 700f;
    public float SpeedCooling = 50f;
    public float SpeedHeatingUp = 100f;
}
