using UnityEngine;

/// <summary>
/// Weather forecast machine data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIBuildComponentWeatherForecastMachine
{
}
