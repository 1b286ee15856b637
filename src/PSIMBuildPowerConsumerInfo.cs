using UnityEngine;

/// <summary>
/// Power consumer module: units needed and whether it may not be switched off.
/// </summary>
[System.Serializable]
public class PSIMBuildPowerConsumerInfo
{
    public float RequiredUnits;
    public bool IsPowerOnOffBlocked;
}
