using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Test target: its materials and their material keys.
/// </summary>
[System.Serializable]
public class PSIBuildTestTargetInfo
{
    public List<Material> Materials = new List<Material>();
    public List<string> MaterialTypes = new List<string>();
}
