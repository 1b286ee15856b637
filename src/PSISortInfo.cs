using UnityEngine;

/// <summary>
/// Sort keys of an item in the resource overview and the build menus.
/// </summary>
[System.Serializable]
public class PSISortInfo
{
    public float SortResourceOverview;
    public float SortBuildMenu;
    public float SortPriorityMenuBuild;
}
