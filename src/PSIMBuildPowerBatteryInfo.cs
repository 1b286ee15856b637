using UnityEngine;

/// <summary>
/// Battery module: the most power units it stores.
/// </summary>
[System.Serializable]
public class PSIMBuildPowerBatteryInfo
{
    public float MaxUnits;
}
