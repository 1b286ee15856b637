using UnityEngine;

/// <summary>
/// Minimum value and factor of a build component's function.
/// </summary>
[System.Serializable]
public class PSIBuildFunctionInfo
{
    public float MinValue;
    public float Factor;
}
