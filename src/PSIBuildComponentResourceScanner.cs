using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resource scanner: the largest radius, scan times and the power needed per step.
/// </summary>
[System.Serializable]
public class PSIBuildComponentResourceScanner
{
    public int MaxRadius;
    public float TimeGeneral;
    public List<float> TimeModifiers = new List<float>();
    public List<float> PowerUnitsRequired = new List<float>();
    public float PowerUnitsRequiredFinished;
}
