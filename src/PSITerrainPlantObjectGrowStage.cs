using UnityEngine;

/// <summary>
/// A plant grow stage: which of the plant's meshes it shows.
/// </summary>
[System.Serializable]
public class PSITerrainPlantObjectGrowStage
{
    public int MeshIndex;
}
