using UnityEngine;

/// <summary>
/// Deep drilling: time to drill, how many units it gets, which mineral and the pipe meshes per height.
/// </summary>
[System.Serializable]
public class PSIBuildComponentDeepDrilling
{
    public long TimeRequired;
    public int MaxCount;
    public TerrainMineralResourceManager.MINERAL_RESOURCE_TYPE Type;
    public Mesh MeshPipeH1;
    public Mesh MeshPipeH2;
    public Mesh MeshPipeH3;
}
