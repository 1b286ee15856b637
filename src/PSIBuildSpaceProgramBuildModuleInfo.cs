using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One rocket module: title, icons, the tech it needs, its cost and build steps, and the prefab per stage.
/// </summary>
[System.Serializable]
public class PSIBuildSpaceProgramBuildModuleInfo
{
    public string Title;
    public Sprite SpriteItem;
    public int RelatedTechID = 1;
    public Sprite SpriteJobIconValid;
    public Sprite SpriteJobIconInvalid;
    public List<PSIItemUnit> RequiredItemUnits = new List<PSIItemUnit>();
    public List<PSIBuildSpaceProgramBuildModulePrefabInfo> PSIBuildSpaceProgramBuildModulePrefabInfos = new List<PSIBuildSpaceProgramBuildModulePrefabInfo>();
    public int BuildSteps = 10;
    public float BuildTimePerStep = 120f;
    public int SkillPointsPerStep = 50;
}
