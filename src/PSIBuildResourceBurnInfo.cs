using UnityEngine;

/// <summary>
/// The level of a resource burner (matched against PSIResourceBurnInfo.RequiredLevel).
/// </summary>
[System.Serializable]
public class PSIBuildResourceBurnInfo
{
    public int Level = 1;
}
