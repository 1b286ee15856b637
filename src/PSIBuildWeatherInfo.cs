using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Whether weather damages a build component, short circuit risk and the effects shown.
/// </summary>
[System.Serializable]
public class PSIBuildWeatherInfo
{
    public bool IsActive;
    public bool IsShortCircuitRisk;
    public List<PSIBCEffectTypeInfo> PSIBCEffectTypeInfos = new List<PSIBCEffectTypeInfo>();
}
