using UnityEngine;

/// <summary>
/// General data of a build component: where it sits in the build menu (section and under-sections
/// by kind), the furniture kind, its three prefabs (build mode ghost, blueprint, finished), the
/// icon and job points, the per-player limit (-1 = none), access point rules, its construction and
/// fence material, and whether it may be moved.
/// </summary>
[System.Serializable]
public class PSIBuildGeneral
{
    public BuildingManager.BUILD_TYPE_TYPE BuildTypeArea;
    public BuildingManager.BUILD_FURNITURE_TYPE FurnitureType;

    public GameObject PrefabBuildMode;
    public GameObject PrefabBuildComponentPre;
    public GameObject PrefabBuildComponent;

    public Vector3 PositionInfoIcon = new Vector3(0f, 1f, 0f);
    public Vector3 PositionJobSelect = new Vector3(0f, 1f, 0f);
    public Vector3 PositionSelectIcon = new Vector3(0f, 1f, 0f);
    public Vector3 PositionAimingIcon = new Vector3(0f, 1f, 0f);
    /// <summary>
    /// Offset handed to power cables laid on this component; not read from json.
    /// </summary>
    public Vector3 OffSet;

    public BuildingManager.BUILD_TYPE_SECTION BuildTypeSection;
    public BuildingManager.BUILD_TYPE_WINDOW_SECTION BuildTypeWindowSection;
    public BuildingManager.BUILD_TYPE_CRAFT_SECTION BuildTypeCraftSection;
    public BuildingManager.BUILD_TYPE_ENTERTAINMENT_SECTION BuildTypeFurnitureSection;
    public BuildingManager.BUILD_TYPE_POWER_SECTION BuildTypePowerSection;
    public BuildingManager.BUILD_TYPE_DEFENCE_SECTION BuildTypeDefenceSection;

    public bool IsNeedingAndBlockingTerrain;
    public int MaxUnitsPerPlayer = -1;
    public bool IsBlockAccessPoints;
    public bool IsItemClearFromAccessPointsAllowed;

    public BuildComponent.CONSTRUCTION_MATERIAL ConstructionMaterial;
    public BuildComponent.FENCE_MATERIAL FenceMaterial;

    public bool IsMoveAllowed;
}
