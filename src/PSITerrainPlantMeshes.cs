using UnityEngine;

/// <summary>
/// One mesh of a plant; grow stages point at it by index.
/// </summary>
[System.Serializable]
public class PSITerrainPlantMeshes
{
    public Mesh Mesh;
}
