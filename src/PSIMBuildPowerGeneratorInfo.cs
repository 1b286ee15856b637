using UnityEngine;

/// <summary>
/// Power generator module: kind, units produced and whether it may not be switched off.
/// </summary>
[System.Serializable]
public class PSIMBuildPowerGeneratorInfo
{
    public BCMPowerGeneratorController.TYPE Type;
    public float ProducingUnits;
    public bool IsPowerOnOffBlocked;
}
