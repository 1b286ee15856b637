using UnityEngine;

/// <summary>
/// Fence mesh keys (the BuildMeshManager set is picked by MeshKey) and the limit per chunk.
/// </summary>
[System.Serializable]
public class PSIBuildComponentFence
{
    public int MaxFencesPerChunk = 1024;
    public bool IsUsingMesh2;
    public string MeshKey;
    public string MeshKey2;
    public string MeshKeyBM;
}
