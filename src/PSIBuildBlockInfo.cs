using UnityEngine;

/// <summary>
/// What building here clears from the terrain.
/// </summary>
[System.Serializable]
public class PSIBuildBlockInfo
{
    public bool IsRemovingPlants;
    public bool IsRemovingGrass;
    public Vector3Int GrassRemoveArea;
}
