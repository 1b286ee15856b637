using UnityEngine;

/// <summary>
/// The prefab shown from RequiredBuildSteps on.
/// </summary>
[System.Serializable]
public class PSIBuildSpaceProgramBuildModulePrefabInfo
{
    public GameObject Prefab;
    public int RequiredBuildSteps;
}
